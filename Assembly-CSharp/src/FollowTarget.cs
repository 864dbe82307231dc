/*
 * Copies RecordHelper.target's position and rotation every frame while the target is set.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

    void Update()
    {
        if(RecordHelper.target)
        {
            transform.position = RecordHelper.target.position;
            transform.eulerAngles = RecordHelper.target.eulerAngles;
        }
    }
}
