/*
 * Holds one object's recorded transforms, keyed by seconds since the start of recording. The first
 * constructor records live objects through AddMovement. The replay constructor rebuilds a saved
 * mesh, densifies its sparse samples into evenly spaced frames, and stores the final X position as
 * a shared distance value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class GhostRecordStruct
{
    public string name;
    /// <summary>
    /// skipped counts the fixed steps since the last sample; a sample is taken when it equals
    /// skipStep.
    /// </summary>
    public int skipStep;
    public int skipped;
    public float startedTime;
    public Ghostable trackedObject;
    public float timeTaken;

    public Dictionary<float, GhostTransform> ghostMovements = new Dictionary<float, GhostTransform>();

    float prevTime;
    GhostTransform prevGhostTransform;
    float currentRotationX;
    int firstTimeFlag;
    float _dt, _dx, _dy, _dz, _drX, _drY, _drZ;
    int Z_VALUE_FOR_REPLAYING;
    public Dictionary<float, GhostTransform> newGhostMovements = new Dictionary<float, GhostTransform>();
    /// <summary>
    /// These two statics are filled by the replay constructor with the last replayed X position,
    /// one for the player's file and one for any other file.
    /// </summary>
    public static float plrDistCoveredAfterReplaying;
    public static float oppDistCoveredAfterReplaying;
    /// <summary>
    /// Counts constructions across all instances and wraps back to zero at each multiple of
    /// GhostDataHandler.totalGhostInOneContainer.
    /// </summary>
    static int countGhosts;

    public GhostRecordStruct(string _name, int _accuracy, float _startTime, Ghostable _obj)
    {
        // Accuracy is fixed at 4 here, so the switch below gives skipStep 10 for every caller.
        _accuracy = 4;
        name = _name;
        switch (_accuracy)
        {
            case 100:
                skipStep = 0;
                break;
            case 50:
                skipStep = 1;
                break;
            case 25:
                skipStep = 2;
                break;
            case 4:
                skipStep = 10;
                break;
            default:
                skipStep = 0;
                break;
        }
        startedTime = _startTime;
        trackedObject = _obj;
        // Takes a sample right away, at relative time 0.
        AddMovement(_startTime);
    }

    public GhostRecordStruct(string _name, int _skipStep, Dictionary<float, GhostTransform> _movements, string _id, string[] _materials, bool _isSkinned, bool _isBone)
    {
        name = _name;
        skipped = 0;
        skipStep = _skipStep;
        trackedObject = Ghostable.InstantiateSavedMesh(_id, _materials, _isSkinned).GetComponent<Ghostable>();
        ghostMovements = _movements;

        // j is set once, before the loop, so every gap between saved samples gets skipStep+1
        // frames.
        int j = _skipStep + 1;

        foreach (KeyValuePair<float, GhostTransform> entry in ghostMovements)
        {
            // The first entry is copied unchanged. Each later entry is interpolated from the one
            // before it.
            if (firstTimeFlag >= 1)
            {
                _dt = entry.Key - prevTime;
                _dx = entry.Value.position.x - prevGhostTransform.position.x;
                _dy = entry.Value.position.y - prevGhostTransform.position.y;
                _dz = entry.Value.position.z - prevGhostTransform.position.z;

                // GhostTransform is a struct, so adjusting prevGhostTransform here changes only
                // this local copy and leaves the dictionary entry as it was.
                if (prevGhostTransform.rotation.x > 0 && prevGhostTransform.rotation.x <= 90 && prevGhostTransform.rotation.z < 90f)
                {
                    prevGhostTransform.rotation = prevGhostTransform.rotation;
                }
                else if (prevGhostTransform.rotation.x <= 180 && prevGhostTransform.rotation.z >= 90f)
                {
                    prevGhostTransform.rotation = new Vector3(-prevGhostTransform.rotation.x + 180f, prevGhostTransform.rotation.y, prevGhostTransform.rotation.z);
                }
                else if (prevGhostTransform.rotation.x >= 180 && prevGhostTransform.rotation.z >= 90f)
                {
                    prevGhostTransform.rotation = new Vector3(360f - prevGhostTransform.rotation.x + 180f, prevGhostTransform.rotation.y, prevGhostTransform.rotation.z);
                }
                else if (prevGhostTransform.rotation.x >= 270 && prevGhostTransform.rotation.z < 90f)
                {
                    prevGhostTransform.rotation = prevGhostTransform.rotation;
                }

                // Converts the Euler X into a single pitch value when Z shows a flipped
                // representation. For example, x 30 with z 180 becomes 150.
                if (entry.Value.rotation.x >= 0 && entry.Value.rotation.x <= 90 && entry.Value.rotation.z < 90f)
                {
                    currentRotationX = entry.Value.rotation.x;
                }
                else if (entry.Value.rotation.x <= 180 && entry.Value.rotation.z >= 90f)
                {
                    currentRotationX = -entry.Value.rotation.x + 180f;
                }
                else if (entry.Value.rotation.x >= 180 && entry.Value.rotation.z >= 90f)
                {
                    currentRotationX = 360f - entry.Value.rotation.x + 180f;
                }
                else if (entry.Value.rotation.x >= 270 && entry.Value.rotation.z < 90f)
                {
                    currentRotationX = entry.Value.rotation.x;
                }
                

                _drX = currentRotationX - prevGhostTransform.rotation.x;

                // Unwraps a crossing from near 360 back to 0. For example, prev 350 and current 10
                // give -340, which becomes 20.
                if ((currentRotationX >= 0 && currentRotationX <= 90) && (prevGhostTransform.rotation.x >= 275 && prevGhostTransform.rotation.x <= 360) && prevGhostTransform.rotation.z < 90f)
                {
                    if ((entry.Value.rotation.z < 90f) && _drX < 0)
                    {
                        _drX = (360f + _drX);
                    }
                }
                // Unwraps the opposite crossing. For example, prev 10 and current 350 give 340,
                // which becomes -20.
                if(_drX > 100f && prevGhostTransform.rotation.x <= 90 && prevGhostTransform.rotation.z < 90f)
                {
                    if (entry.Value.rotation.z < 90f)
                    {
                        _drX = (-360f + _drX);
                    }
                }

                // Frame i=j lands exactly on the current key. For example, prevTime 0, key 0.22
                // and j 11 give frames at 0.02, 0.04, up to 0.22. Rotation keeps only the
                // interpolated X, with Y fixed at 90 and Z at 0. Scale and enabled state come from
                // the previous sample.
                for (int i = 1; i <= j; i++)
                {
                    float frameTime = prevTime + (_dt / j) * i;
                    float rotX = prevGhostTransform.rotation.x + (_drX / j) * i;
                    newGhostMovements[frameTime] = new GhostTransform(
                        new Vector3(prevGhostTransform.position.x + (_dx / j) * i, prevGhostTransform.position.y + (_dy / j) * i, prevGhostTransform.position.z + (_dz / j) * i),
                        prevGhostTransform.scale,
                        new Vector3(rotX, 90f, 0f),
                        prevGhostTransform.isEnabled
                    );
                }
            }
            else
            {
                firstTimeFlag = 1;
                newGhostMovements[entry.Key] = entry.Value;
            }
            prevTime = entry.Key;
            prevGhostTransform = entry.Value;
            skipStep = 0;
        }
        ghostMovements = newGhostMovements;
        // Takes the last key in the dictionary's enumeration order; this throws if there are no
        // movements.
        float lastKey = ghostMovements.Keys.ElementAt(ghostMovements.Count - 1);
        if(name == RecordingManager.instance.playerFileName)
        {
            plrDistCoveredAfterReplaying = ghostMovements[lastKey].position.x;
        }
        else if(name != RecordingManager.instance.playerFileName)
        {
            oppDistCoveredAfterReplaying = ghostMovements[lastKey].position.x;
        }
        else if(name == RecordingManager.instance.opponentFileName)
        {
            oppDistCoveredAfterReplaying = ghostMovements[lastKey].position.x;
        }
        countGhosts++;
        if(GhostDataHandler.totalGhostInOneContainer != 0)
        {
            if(countGhosts!=0 && countGhosts % GhostDataHandler.totalGhostInOneContainer == 0)
            {
                countGhosts=0;
            }
        }
    }

    /// <summary>
    /// Finds a bone of an already built skinned mesh by id; trackedObject is null if none matches.
    /// The movements are kept without densifying.
    /// </summary>
    public GhostRecordStruct(string _name, int _skipStep, Dictionary<float, GhostTransform> _movements, string _id, string[] _materials, bool _isSkinned, bool _isBone, Ghostable _skinnedMesh)
    {
        name = _name;
        skipped = 0;
        skipStep = _skipStep;
        trackedObject = _skinnedMesh.bones.Where(p => p.id == _id).FirstOrDefault();

        ghostMovements = _movements;
    }

    Quaternion targetRoation, prevRotation, resultRotation;

    Quaternion resultrotation;

    Vector3[] pfAngles;

    Vector3[] pfPosition;

    float[] pfTime;

    /// <summary>
    /// Fills pfAngles with frames Slerp steps between two rotations. For example, frames 4 uses t
    /// values of 0.25, 0.5, 0.75 and 1. The array has one extra slot, which is left at its default
    /// value.
    /// </summary>
    public void returnAngle(Quaternion prevRotation, Quaternion targetRotation, int frames)
    {
        float countframes = frames;

        pfAngles = new Vector3[(int)countframes + 1];

        for (int j = 1; j <= countframes; j++)
        {
            resultRotation = Quaternion.Slerp(prevRotation, targetRotation, j / countframes);

            pfAngles[j - 1] = resultRotation.eulerAngles;
        }
    }


    public void AddMovement(float _time)
    {
        // The key is stored relative to startedTime, so the constructor's first sample is at 0.
        _time -= startedTime;
        if (trackedObject)
        {
            // The enabled flag comes from the mesh renderer, then the skinned renderer, and
            // otherwise from the GameObject's active state.
            if (trackedObject.meshRender)
            {
                ghostMovements[_time] = new GhostTransform(trackedObject.transform.position, trackedObject.transform.localScale, trackedObject.transform.rotation.eulerAngles, trackedObject.meshRender.enabled);
            }
            else if (trackedObject.skinnedMeshRender)
            {
                ghostMovements[_time] = new GhostTransform(trackedObject.transform.position, trackedObject.transform.localScale, trackedObject.transform.rotation.eulerAngles, trackedObject.skinnedMeshRender.enabled);
            }
            else
            {
                ghostMovements[_time] = new GhostTransform(trackedObject.transform.position, trackedObject.transform.localScale, trackedObject.transform.rotation.eulerAngles, trackedObject.gameObject.activeSelf);
            }
        }
        // skipped is reset even when trackedObject is missing and no sample is stored.
        skipped = 0;
    }
}
