/*
 * On any trigger entry, tweens droppingCube's local scale with iTween toward per-axis targets,
 * keeping the current value for any axis left at -999. Once BikeController.crashed is seen, the
 * tween stops and the original scale returns.
 */
using UnityEngine;




public class ScaleToTrigger : MonoBehaviour {
	public Transform droppingCube;
	Vector3 oldScale;
	bool didMoved;
	public float xRange = -999;
	public float yRange = -999;
	public float zRange = -999;
	public float fallingTime = 1;
	// Use this for initialization
	void Start () {
		oldScale = droppingCube.localScale;
	}

	void OnTriggerEnter(Collider other){


		float valueX = droppingCube.localScale.x;
		float valueY = droppingCube.localScale.y;
		float valueZ = droppingCube.localScale.z;

		if(xRange != -999){
			valueX = xRange;
		}

		if(yRange != -999){
			valueY = yRange;
		}

		if(zRange != -999){
			valueZ = zRange;
		}

		// Example: yRange 0.5 alone on a unit cube scales it to (1, 0.5, 1) over fallingTime
		// seconds.
		iTween.ScaleTo (droppingCube.gameObject,iTween.Hash("x",valueX,"y",valueY,"z",valueZ,"time",fallingTime));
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
		droppingCube.localScale = oldScale;
		didMoved = false;
	}
}
