/*
 * Keeps this object at a fixed offset from BikeController.instance.body each frame, choosing the
 * offset by the order in which FollowPlayer instances start.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public Vector3 pos;

	public static int count;

	void Start () 
	{
		count ++;

		// For example, the second instance to start gets (5, 4, -3), and a fifth or later keeps
		// pos as set in the Inspector.
		if (count == 1)
		{
			pos = new Vector3(0.54f, -1.5f, 0.0f);
		}
		else if (count == 2)
		{
			pos = new Vector3(5f, 4f, -3f);
		}
		else if (count == 3)
		{
			pos = new Vector3(0.61f, 5.46f, -0.71f);
		}
		else if (count == 4)
		{
			pos = new Vector3(-2f, 1f, 0f);
		}
	}
	

	void Update () 
	{
		transform.position = new Vector3(BikeController.instance.body.position.x+pos.x ,BikeController.instance.body.position.y+pos.y,BikeController.instance.body.position.z+pos.z);
	}
}
