/*
 * When a "Player"-tagged collider enters, tweens droppingCube with iTween. It either moves to a
 * world position built from the set axis values or, with newArrangement, to local y = yRange,
 * optionally ping-ponging. After a crash, Update stops the tween and restores the start position.
 */
using UnityEngine;




public class MoveCubeTrigger : MonoBehaviour {
	public Transform droppingCube;
	Vector3 oldPosition;
	bool didMoved;
	public bool newArrangement;
	public iTween.EaseType effectType;
	public bool usePingPong;
	/// <summary>
	/// -999 leaves that axis at the cube's current coordinate; any other value becomes the target.
	/// </summary>
	public float xRange = -999;
	public float yRange = -999;
	public float zRange = -999;
	public float fallingTime = 1;
	// Use this for initialization
	void Start () {
		oldPosition = droppingCube.position;
	}

	void OnTriggerEnter(Collider other){

		if( other.tag == "Player" ){

			float valueX = droppingCube.position.x;
			float valueY = droppingCube.position.y;
			float valueZ = droppingCube.position.z;

			if(xRange != -999){
				valueX = xRange;
			}

			if(yRange != -999){
				valueY = yRange;
			}

			if(zRange != -999){
				valueZ = zRange;
			}
			// This branch uses yRange directly, with no -999 check, and keeps the local x and z.
			if (newArrangement) {
				if (usePingPong) {
					iTween.MoveTo (droppingCube.gameObject,iTween.Hash("position",new Vector3(droppingCube.localPosition.x, yRange, droppingCube.localPosition.z),"easeType",effectType,"time",fallingTime, "isLocal", true,"loopType",iTween.LoopType.pingPong));

				} else {
					iTween.MoveTo (droppingCube.gameObject,iTween.Hash("position",new Vector3(droppingCube.localPosition.x, yRange, droppingCube.localPosition.z),"easeType",effectType,"time",fallingTime, "isLocal", true));

				}
			} else {
				// Example: yRange 2 with the others at -999 moves the cube to world y 2 at its
				// current x and z over fallingTime seconds.
				iTween.MoveTo (droppingCube.gameObject,iTween.Hash("x",valueX,"y",valueY,"z",valueZ,"time",fallingTime));
			}
			didMoved = true;
		}



	}
	// Update is called once per frame
	void Update () {
		// Checked every frame; didMoved limits the reset to once per triggered move.
		if(didMoved && BikeController.crashed){
			resetOnCrash();
		}
	}

	void resetOnCrash(){
		iTween.Stop(droppingCube.gameObject);
		droppingCube.position = oldPosition;
		didMoved = false;
	}
}
