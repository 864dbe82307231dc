/*
 * Holds serialization surrogates that let BinaryFormatter store GhostRecordStruct and Unity
 * Vector2, Vector3 and Vector4 values as named fields, plus GhostSaveHelper, a MonoBehaviour that
 * writes a .ghost file over several frames. GhostSaveHelper produces the same byte layout as
 * GhostDataHandler.SaveGhost, so GhostDataHandler.LoadToCache reads files from either. The
 * surrogates act once added to a SurrogateSelector for their types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Linq;

/// <summary>
/// Stores a GhostRecordStruct as its name, skip step, movement dictionary and the tracked object's
/// id, skinned and bone flags and material paths; the GameObject itself is not stored.
/// </summary>
public class GhostRecordStructSerializationSurrogate : ISerializationSurrogate
{
    public void GetObjectData(System.Object obj, SerializationInfo info, StreamingContext context)
    {
        GhostRecordStruct _record = (GhostRecordStruct)obj;
        info.AddValue("name", _record.name);
        info.AddValue("skipStep", _record.skipStep);
        info.AddValue("movements", _record.ghostMovements);
        info.AddValue("id", _record.trackedObject.id);
        info.AddValue("isSkinned", _record.trackedObject.isSkinned);
        info.AddValue("isBone", _record.trackedObject.isBone);
        info.AddValue("materials", _record.trackedObject.materialsPath);
    }
    /// <summary>
    /// Ignores obj and returns a newly built GhostRecordStruct from the stored fields, which
    /// ISerializationSurrogate allows; the materials array is fetched by its type name.
    /// </summary>
    public System.Object SetObjectData(System.Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        return new GhostRecordStruct(info.GetString("name"),
                                info.GetInt16("skipStep"),
                                (Dictionary<float, GhostTransform>)info.GetValue("movements", typeof(Dictionary<float, GhostTransform>)),
                                info.GetString("id"),
                               (string[])info.GetValue("materials", Type.GetType("System.String[]")),
                               info.GetBoolean("isSkinned"),
                               info.GetBoolean("isBone"));
    }
}

public class GhostSaveHelper : MonoBehaviour
{

    /// <summary>
    /// Outside the Unity editor the file goes to the persistent data path and in the editor to
    /// streaming assets, the two places LoadToCache looks in that order.
    /// </summary>
    public IEnumerator SaveGhostNonblocking(string _name, GhostRecordContainer _struct)
    {
        Debug.Log("finishedTime " + _struct.finishedTime);
        string filename = _name + ".ghost";
        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
        {
            filename = Application.persistentDataPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
        }
        else
        {
            filename = Application.streamingAssetsPath + "/Ak_Replays/ReplaysContainer/AllReplays/" + filename;
        }

        FileStream _file = File.Create(filename);

        BinaryWriter ghostWriter = new BinaryWriter(_file);
        try
        {
        ghostWriter.Write(_struct.name);
        ghostWriter.Write(_struct.finishedTime);
        ghostWriter.Write(_struct.recordCollection.Count);
        int j = 0;
        int frameSkip = 1;
        int i = 0; ;
        // With frameSkip 1 the inner loop runs once with m = 0, writing record j, and i stays 0,
        // so the test reduces to j < Count. Example: 3 records write indices 0, 1 and 2 over three
        // frames, then j = 3 ends the loop.
        while (i + j * frameSkip < _struct.recordCollection.Count)
        {
            for (int m = 0; m < frameSkip; m++)
            {
                if (m + (j * frameSkip) < _struct.recordCollection.Count)
                {
                    GhostRecordStruct st = _struct.recordCollection[m + (j * frameSkip)];
                    ghostWriter.Write(st.name);
                    ghostWriter.Write(st.skipStep);
                    ghostWriter.Write(st.trackedObject.id);
                    ghostWriter.Write(st.trackedObject.isSkinned);
                    ghostWriter.Write(st.trackedObject.isBone);
                    ghostWriter.Write(st.trackedObject.materialsPath.Length);
                    foreach (string str in st.trackedObject.materialsPath)
                    {
                        ghostWriter.Write(str);
                    }
                    ghostWriter.Write(st.ghostMovements.Count);
                    foreach (KeyValuePair<float, GhostTransform> entry in st.ghostMovements)
                    {
                        ghostWriter.Write(entry.Key);
                        ghostWriter.Write(entry.Value.isEnabled);
                        ghostWriter.Write(entry.Value.position.x);
                        ghostWriter.Write(entry.Value.position.y);
                        ghostWriter.Write(entry.Value.position.z);
                        ghostWriter.Write(entry.Value.scale.x);
                        ghostWriter.Write(entry.Value.scale.y);
                        ghostWriter.Write(entry.Value.scale.z);
                        ghostWriter.Write(entry.Value.rotation.x);
                        ghostWriter.Write(entry.Value.rotation.y);
                        ghostWriter.Write(entry.Value.rotation.z);

                    }
                }
                i = m;
            }
            j++;
            // Yielding null resumes the coroutine on the next frame, so a container of N records
            // takes N frames to write.
            yield return null;
        }
        }
        finally
        {
            ghostWriter.Close();
            _file.Close();
        }
        // Runs after the writer and stream are closed, so the file is complete when GhostTool is
        // told; an exception while writing skips this call.
        GhostTool.isSaved(_name);
    }
}
/// <summary>
/// Stores x and y as floats; SetObjectData reads them back with GetDecimal and casts to float.
/// </summary>
sealed class Vector2SerializationSurrogate : ISerializationSurrogate
{

    // Method called to serialize a Vector2 object
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Vector2 v2 = (Vector2)obj;
        info.AddValue("x", v2.x);
        info.AddValue("y", v2.y);
    }

    // Method called to deserialize a Vector2 object
    public System.Object SetObjectData(System.Object obj,
                                       SerializationInfo info, StreamingContext context,
                                       ISurrogateSelector selector)
    {

        // The stored floats are converted to decimal by the SerializationInfo converter before the
        // cast back.
        return new Vector2((float)info.GetDecimal("x"),
                        (float)info.GetDecimal("y"));
    }
}
/// <summary>
/// Same scheme as the Vector2 surrogate with a z component.
/// </summary>
sealed class Vector3SerializationSurrogate : ISerializationSurrogate
{

    // Method called to serialize a Vector3 object
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Vector3 v3 = (Vector3)obj;
        info.AddValue("x", v3.x);
        info.AddValue("y", v3.y);
        info.AddValue("z", v3.z);
    }

    // Method called to deserialize a Vector3 object
    public System.Object SetObjectData(System.Object obj,
                                       SerializationInfo info, StreamingContext context,
                                       ISurrogateSelector selector)
    {

        return new Vector3((float)info.GetDecimal("x"),
                        (float)info.GetDecimal("y"),
                        (float)info.GetDecimal("z"));
    }
}

/// <summary>
/// Same scheme as the Vector2 surrogate with z and w components.
/// </summary>
sealed class Vector4SerializationSurrogate : ISerializationSurrogate
{

    // Method called to serialize a Vector4 object
    public void GetObjectData(System.Object obj,
                              SerializationInfo info, StreamingContext context)
    {

        Vector4 v4 = (Vector4)obj;
        info.AddValue("x", v4.x);
        info.AddValue("y", v4.y);
        info.AddValue("z", v4.z);
        info.AddValue("w", v4.w);
    }

    /// <summary>
    /// Rebuilds the vector from the four stored components, read as decimals and cast back to
    /// float.
    /// </summary>
    public System.Object SetObjectData(System.Object obj,
                                       SerializationInfo info, StreamingContext context,
                                       ISurrogateSelector selector)
    {

        return new Vector4((float)info.GetDecimal("x"),
                        (float)info.GetDecimal("y"),
                        (float)info.GetDecimal("z"),
                        (float)info.GetDecimal("w"));
    }
}
