/*
 * Groups the per-object recordings taken under one name, along with start and finish times. The
 * handler samples these groups, and the tool stores them.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class GhostRecordContainer
{
    public string name;
    public float startedTime;
    public float finishedTime;
    public float pausedTime;
    public List<GhostRecordStruct> recordCollection = new List<GhostRecordStruct>();

    public GhostRecordContainer() { }

    public GhostRecordContainer(GhostRecordStruct _struct)
    {
        name = _struct.name;
        recordCollection.Add(_struct);
    }

    /// <summary>
    /// Creates one record struct per target. All of them share this name and start time, and each
    /// constructor takes its first sample immediately.
    /// </summary>
    public GhostRecordContainer(string _name, int _accuracy, float _startTime, Ghostable[] _targets)
    {
        name = _name;
        startedTime = _startTime;
        foreach (Ghostable _go in _targets)
        {
            recordCollection.Add(new GhostRecordStruct(_name, _accuracy, _startTime, _go));
        }
    }

    /// <summary>
    /// Copying keeps the same recordCollection list reference, so both containers see later edits.
    /// finishedTime here is the elapsed duration, not an absolute time.
    /// </summary>
    public GhostRecordContainer(GhostRecordContainer _conti)
    {
        name = _conti.name;
        startedTime = _conti.startedTime;
        finishedTime = UnityEngine.Time.time - _conti.startedTime;
        recordCollection = _conti.recordCollection;
    }
}
