/*
 * On any trigger entry, with no tag check, rotates droppingCube with iTween to Euler angles in
 * which each set axis replaces the current one. Once BikeController.crashed is seen, the tween
 * stops and the start rotation is restored.
 */
using UnityEngine;




public class RotateToTrigger : MonoBehaviour {
	public Transform droppingCube;
	Quaternion oldRotation;
	bool didMoved;
	public float xRange = -999;
	public float yRange = -999;
	public float zRange = -999;
	public float fallingTime = 1;
	// Use this for initialization
	void Start () {
		oldRotation = droppingCube.rotation;
	}

	void OnTriggerEnter(Collider other){


		float valueX = droppingCube.eulerAngles.x;
		float valueY = droppingCube.eulerAngles.y;
		float valueZ = droppingCube.eulerAngles.z;

		// -999 keeps that angle; for example, yRange 90 alone turns the cube only around y, to 90
		// degrees.
		if(xRange != -999){
			valueX = xRange;
		}

		if(yRange != -999){
			valueY = yRange;
		}

		if(zRange != -999){
			valueZ = zRange;
		}
		
		iTween.RotateTo (droppingCube.gameObject,iTween.Hash("x",valueX,"y",valueY,"z",valueZ,"time",fallingTime));
		didMoved = true;


	}
	// Update is called once per frame
	void Update () {
		if(didMoved && BikeController.crashed){
			resetOnCrash();
		}
	}

	void resetOnCrash(){
		iTween.Stop(droppingCube.gameObject);
		droppingCube.rotation = oldRotation;
		didMoved = false;
	}
}
