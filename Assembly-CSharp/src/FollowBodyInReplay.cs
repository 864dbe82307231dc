/*
 * Pins this object to a target each frame at a fixed offset (_xVel, _yVel, _zVel), optionally
 * copying the target's local rotation, and snaps it to the world origin whenever no target is set.
 */
using UnityEngine;

public class FollowBodyInReplay : MonoBehaviour {	
	public Transform target;
	
	public float _xVel = -1.0f;
	public float _yVel = 1.7f;
	public float _zVel = 1.0f;
	
	public bool followPosition = true;
	
	
	Vector3 myRotation;
	public bool followRotation;
	float yAngle;
	
	public Transform animationCharacter;
	public Transform[] characterMeshes;
	public Renderer helmetRenderer;
    void Awake()
    {
       
    }
	void Start () {
		myRotation = this.transform.localEulerAngles;
		
	}
	
	void Update () {
		if(target != null)
		{
			this.transform.position = new Vector3(target.position.x + _xVel, target.position.y + _yVel, target.position.z + _zVel);
			if( followRotation ){
				// Copies local angles, not world ones, so the result matches the target's facing
				// only when both share the same parent frame.
				this.transform.localEulerAngles = new Vector3(target.localEulerAngles.x, target.localEulerAngles.y, target.localEulerAngles.z);
			}
		}
		else
		{
			this.transform.position = new Vector3(0,0,0);
		}
	}
}
