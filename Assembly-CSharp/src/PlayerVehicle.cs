/*
 * Places the player's body at the target plus the _xVel, _yVel and _zVel offset, optionally
 * copying the target's local rotation, and parks it at (-500, -500, -500) while no target is set.
 */
using UnityEngine;

public class PlayerVehicle : Vehicle
{
    [HideInInspector]
    public ReplayPlayerAnimationHandler playerAnimChar;
    void Start()
    {
        if(animationCharacter != null)
            playerAnimChar = animationCharacter.GetComponent<ReplayPlayerAnimationHandler>();
        
    }
	
	
	/// <summary>
	/// Runs in LateUpdate, so it reads the target's transform after every Update has moved it.
	/// </summary>
	void LateUpdate () {
		if(target != null)
		{
			transform.position = new Vector3(target.position.x + _xVel, target.position.y + _yVel, target.position.z + _zVel);
			if( followRotation )
            {
				transform.localEulerAngles = new Vector3(target.localEulerAngles.x, target.localEulerAngles.y, target.localEulerAngles.z);
			}
		}
		else
		{
			transform.position = new Vector3(-500,-500,-500);
		}
	}
	
	
	public void SetTarget(Transform _target)
	{
		target = _target;
		
	}
}
