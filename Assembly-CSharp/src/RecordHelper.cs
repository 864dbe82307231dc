/*
 * Hands its Ghostable objects to RecordingManager as recording targets once some other code sets
 * the static target. From then on, each frame writes the bike's steering input and crash value
 * into the x and y of the first object's position, but not while the player replay is showing.
 */
using UnityEngine;
using System.Collections;

public class RecordHelper : MonoBehaviour {

    public Ghostable[] objectsToRecord;

    /// <summary>
    /// Static, so every instance shares it; Start waits on it and Update does nothing while it is
    /// null.
    /// </summary>
    public static Transform target;

    IEnumerator Start()
    {
        while (target == null)
        {
            yield return null;
        }

        // Copies by index, so RecordingManager.targets must be at least as long as
        // objectsToRecord.
        for (int i = 0; i < objectsToRecord.Length; i++)
        {
            RecordingManager.instance.targets[i] = objectsToRecord[i];
        }

        if (RecordingManager.instance != null && RecordingManager.instance.isOpponentRecording)
        {
            RecordingManager.instance.StartPlayerRecording();
        }
    }

	void Update ()
	{
	    if (target)
	    {
			if (!RecordingManager.instance.isPlayerReplaying)
			{
		        if (objectsToRecord.Length > 0)
		        {
		            objectsToRecord[0].transform.position = new Vector3(BikeController.instance.inputXValue,
		                                                                BikeController.instance.crashedValue,
		                                                                objectsToRecord[0].transform.position.z);
		        }

				// A crash value of 1 is written into the position for one frame, then becomes 2
				// for the frames after.
				if(BikeController.instance.crashedValue == 1)
				{
					BikeController.instance.crashedValue = 2;	//for move player back but while not spinning
				}
			}
		}
	}
}
