/*
 * On each physics step, samples the transforms of every recording that is in progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostRecordHandler : MonoBehaviour
{
    public static List<GhostRecordContainer> trackedObjects = new List<GhostRecordContainer>();

    void RecordMovement(int _pos, float _time)
    {
        foreach (GhostRecordStruct _target in trackedObjects[_pos].recordCollection)
        {
            _target.AddMovement(_time);
        }
    }

    /// <summary>
    /// Only the first struct's skipped counter is checked and incremented. When it matches
    /// skipStep, all structs in the container record together, and AddMovement resets each counter.
    /// With skipStep 10, this gives one sample every 11 fixed steps. Every container needs at least
    /// one struct.
    /// </summary>
    void FixedUpdate()
    {
        for (int i = 0; i < trackedObjects.Count; i++)
        {
            GhostRecordStruct _target = trackedObjects[i].recordCollection[0];
            if (_target.skipped == _target.skipStep)
            {
                RecordMovement(i, Time.fixedTime);
            }
            else
            {
                trackedObjects[i].recordCollection[0].skipped++;
            }
        }
    }
}
