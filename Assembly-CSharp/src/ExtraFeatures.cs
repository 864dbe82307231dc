/*
 * Inspector switches that can wipe all PlayerPrefs in Awake, then in Start write 1 to level keys 1
 * to 30 under two prefixes and vehicle keys 1 to 10.
 */
using UnityEngine;

public class ExtraFeatures : MonoBehaviour {

    int MAX_LEVEL;
    int MAX_PLAYERS;

    public bool unlockAllLevels;
    public bool unlockVehicles;
    public bool deleteAllPrefs;

	void Awake () 
	{
        // The wipe runs in Awake, so it happens before Start writes any unlock keys.
        if(deleteAllPrefs)
		    PlayerPrefs.DeleteAll();
	}

	void Start () 
	{
        MAX_LEVEL = 30;
        MAX_PLAYERS = 10;

        if(unlockAllLevels)
		    for(int i=1 ; i <= MAX_LEVEL; i++)
		    {
			    PlayerPrefs.SetInt("level"+i,1);
			    PlayerPrefs.SetInt("MP_Level_"+i,1);
		    }

        if(unlockVehicles)
            for(int i=1 ; i <= MAX_PLAYERS; i++)
                PlayerPrefs.SetInt("BikeStatus_" + i, 1);

	}
	

	void Update () 
	{
	
	}
}
