/*
 * Moves an opponent's body toward a target transform and turns crash state from the animation
 * handler into a ragdoll. Start waits until SetTarget supplies a target, then snaps to it, and
 * FixedUpdate eases toward it from then on. Each change of crashedValue between zero and non-zero
 * flips crashFlag once and starts HandleCrashEvent. After a delay, that coroutine either hides
 * child 0 and spawns a ragdoll, or restores the child and removes the ragdoll.
 */
using UnityEngine;
using System.Collections;

public class OpponentVehicle : Vehicle
{
    public string[] characterNames;
	[HideInInspector]
	public OpponentAnimationHandler opponentAnimChar;
	
	public delegate void TargetSetEH();
	public event TargetSetEH OnTargetSet;

    public string currentCharacterName;

	int crashFlag = 0;
	[HideInInspector]
	public GameObject ragdoll;
	public GameObject ragdollPrefab;

	void Awake()
    {
       
        if(animationCharacter != null)
		{
			opponentAnimChar = animationCharacter.GetComponent<OpponentAnimationHandler>();
		}
		_xVel = 0;
		_yVel = 0;
		_zVel = 0;
        // Picks a random name; an empty characterNames array makes the index lookup throw.
        int rand = Random.Range(0, characterNames.Length);
        currentCharacterName = characterNames[rand];
	}
	
	IEnumerator Start () {
        if (animationCharacter != null)
		{
            opponentAnimChar.gameObject.SetActive(true);
		}
		while(target == null)
		{
			yield return null;
		}
		transform.position = target.position;
		transform.localEulerAngles = target.localEulerAngles;



	}
	
	void FixedUpdate () {
		if(target != null)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s each step closes
			// 20% of the remaining gap to the target.
			transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * 10);
			if( followRotation )
			{
				Quaternion targetRot = Quaternion.Euler(target.eulerAngles);
				transform.rotation = Quaternion.Lerp (transform.rotation, targetRot, Time.deltaTime * 10);
			}

		}
		else
		{
			transform.position = new Vector3(-500,-500,-500);
		}
		if(opponentAnimChar.crashedValue != 0 && crashFlag == 0){
			crashFlag = 1;
			StartCoroutine(HandleCrashEvent());
			print("Crash");
		}
		if(opponentAnimChar.crashedValue == 0 && crashFlag == 1){
			crashFlag = 0;
			StartCoroutine(HandleCrashEvent());
		}
		
	}
	
	IEnumerator HandleCrashEvent(){
			int crashed = crashFlag;
			yield return new WaitForSeconds(crashFlag == 1 ? 0.2f : 1);
			// A crash or recovery that came while waiting takes over from this one.
			if(crashed != crashFlag)
				yield break;
			transform.GetChild(0).gameObject.SetActive(crashFlag == 1 ? false: true);
			opponentAnimChar.EnableAnimation();
			if(crashFlag == 1){
				// Any earlier ragdoll is destroyed first, so each opponent has at most one. The
				// new ragdoll copies this body's position and rotation.
				if(ragdoll)
					Destroy(ragdoll.gameObject);
				ragdoll = Instantiate(ragdollPrefab.gameObject, new Vector3(transform.position.x,transform.position.y,transform.position.z), Quaternion.Euler(transform.transform.eulerAngles));
				ragdoll.gameObject.SetActive(true);
				// Requires the prefab to carry a HipsContainer whose hips object has a Rigidbody.
				ragdoll.GetComponent<HipsContainer>().hips.GetComponent<Rigidbody>().AddForce(Vector3.up *5000);
			}
			else {
				if(ragdoll)
					Destroy(ragdoll.gameObject);
			}


	}
	
	public void SetTarget(Transform _target)
	{
		target = _target;
		if(OnTargetSet != null)
			OnTargetSet();
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Finish")
		{
			other.name = "OpponentWin";

			if (opponentAnimChar != null)
			{
                print("Animation Stop");
				opponentAnimChar.GetComponent<OpponentAnimationHandler>().StopAnimation();
			}

		}
	}
}
