/*
 * Recycles a fixed pool of ramp transforms ahead of the bike and hides ramps it has passed. Start
 * hides every ramp, waits for BikeController.instance and records the bike's x as lastPos. Update
 * starts SpawnRamp, one run at a time, once the bike is within 10 units of lastPos.
 */
using UnityEngine;
using System.Collections;

public class RampManager : MonoBehaviour {

	public int GAP_BETWEEN_RAMPS = 40;
	public int NUMBER_OF_RAMP_TO_SPAWN = 2; 

	public int rangeToHideRamp = 20;
	public Transform[] ramps;

	public static RampManager instance;

	float lastPos;
	GameObject lastObj;
	int inProgress = 0;

	void Awake()
	{
		instance = this;
	}
	IEnumerator Start () 
	{
		HideAllRamps (true);

		while(BikeController.instance == null)
		{
			yield return null;

			print(".....lastPos "+lastPos);
		}

		lastPos = BikeController.instance.body.position.x;

		print(".....lastPos "+lastPos);
	}

	void Update () 
	{
		if (BikeController.instance == null)
			return;

		// inProgress stays 1 until SpawnRamp has advanced lastPos, which stops a second coroutine
		// from starting.
		if (((BikeController.instance.body.position.x) > (lastPos - 10)) && (inProgress == 0)) {
			inProgress = 1;
			print ("lastPos "+lastPos);
			StartCoroutine (SpawnRamp ());
		}

		for (int i = 0; i < ramps.Length; i++) {
			if (ramps [i].gameObject.activeSelf == true) {
				// A ramp more than 30 units behind the bike goes back to the pool.
				if (BikeController.instance.body.position.x > (ramps [i].transform.position.x+30)) {
					ramps [i].gameObject.SetActive (false);
				}
			}
		}

	}

	IEnumerator SpawnRamp()
	{
		yield return null;
        // A lastPos of 0 is replaced by the bike's current x.
        lastPos = (lastPos==0) ? BikeController.instance.body.position.x : lastPos;

		int flag = 0;

		for(int i=1;i <=NUMBER_OF_RAMP_TO_SPAWN; i++)
		{
			flag = 0;
			do{
				int randomNum = Random.Range (0, ramps.Length);
				if (ramps [randomNum].gameObject.activeSelf == false) {
					flag = 1; 
					// For example, lastPos 100 and gap 40 place ramps at x 140 and 180, and
					// lastPos then becomes 180.
					ramps [randomNum].position = new Vector3 (lastPos + GAP_BETWEEN_RAMPS*i, ramps [randomNum].localPosition.y, BikeController.instance.body.position.z);
					ramps [randomNum].gameObject.SetActive (true);
                    
				} 
                // An active random pick is retried every 0.2 seconds until an inactive ramp comes
                // up.
                if (flag == 0)
                    yield return new WaitForSeconds(0.2f);

			}while(flag == 0);
		}
		lastPos = lastPos + GAP_BETWEEN_RAMPS*NUMBER_OF_RAMP_TO_SPAWN;
		inProgress = 0;
	}

	public void HideAllRamps(bool option)
	{
		for (int i = 0; i < ramps.Length; i++) {
			// A value of false hides only active ramps within rangeToHideRamp of the bike's x, and
			// true hides every ramp.
			if(option == false)
			{
				if (ramps [i].gameObject.activeSelf == true) {
					if (BikeController.instance.body.position.x > ramps [i].transform.position.x-rangeToHideRamp) {
						if (BikeController.instance.body.position.x < ramps [i].transform.position.x+rangeToHideRamp) {
							ramps [i].gameObject.SetActive (false);
						}
					}
				}
			}
			else
			{
				if (ramps [i].gameObject.activeSelf == true) {
				    ramps [i].gameObject.SetActive (false);
				}
			}
		}	
    }
}
