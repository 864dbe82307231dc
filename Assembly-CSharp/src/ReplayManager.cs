/*
 * Awake takes a level number from the scene name's digits, maps it onto the first seven opponent
 * prefabs, and spawns one opponent plus the player's replay bike at the origin. Each vehicle's
 * component goes in slot 0 of an array sized like its prefab list. Start attaches one handler to
 * both RecordingManager events, and OnDestroy detaches it.
 */
using UnityEngine;
using System;

/// <summary>
/// Spawns the opponent ghost vehicle chosen by level number, and the player's replay vehicle.
/// </summary>
public class ReplayManager : MonoBehaviour
{
	public Transform[] _opponentVehiclesPrefab;
	public Transform[] _playersVehiclesPrefab;
	[HideInInspector]
	public PlayerVehicle[] playerVehicles;
	[HideInInspector]
	public OpponentVehicle[] opponentVehicles;

	public static ReplayManager instance;
	private int TOTAL_OPPONENTS;
	void Awake()
	{
		instance = this;

		// Only index 0 is assigned here; the other slots stay null.
		opponentVehicles = new OpponentVehicle[_opponentVehiclesPrefab.Length];
		
		int caclLevelNum = 0;
		string levelName = Application.loadedLevelName;
	    string num = string.Empty;
	    for( int i=0; i<levelName.Length; i++ )
	    {
	        if( Char.IsDigit(levelName[i]) )
				num += levelName[i];
	    }
	    if( (num).Length > 0 ){
	        caclLevelNum = int.Parse(num);
	    }
	    
		print("Opp " + caclLevelNum);
		// Wraps levels onto prefab indices 0..6: level 1 gives 0, level 8 gives 0, and level 10
		// gives 2. C#'s % keeps the sign, so the scene name must hold a number of at least 1, and
		// the list needs seven prefabs once level 7 is reached.
		caclLevelNum = (caclLevelNum-1)%7;
		print("Opp " + caclLevelNum);
		Transform vehicle_1 = Instantiate(_opponentVehiclesPrefab[caclLevelNum], new Vector3(0, 0, 0), _opponentVehiclesPrefab[caclLevelNum].localRotation);
		opponentVehicles[0] = vehicle_1.GetComponent<OpponentVehicle>();
		// One-based: prefab index 2 gives characterNum 3.
		opponentVehicles[0].characterNum = caclLevelNum+1;

		// The player's replay vehicle is the bike picked in BikeSelection.
		playerVehicles = new PlayerVehicle[_playersVehiclesPrefab.Length];
		// BikeSelection.selectedItem must be a valid index into _playersVehiclesPrefab.
		Transform vehicle_2 = Instantiate(_playersVehiclesPrefab[BikeSelection.selectedItem], new Vector3(0, 0, 0), _playersVehiclesPrefab[BikeSelection.selectedItem].localRotation);
		playerVehicles[0] = vehicle_2.GetComponent<PlayerVehicle>();
	}

	private void Start()
	{
		RecordingManager.instance.OnPlayerReplayStarted += new RecordingManager.PlayerReplayStartEH(OnPlayerReplayStarted);
		// The cancel event reaches the same handler as replay start.
		RecordingManager.instance.OnCancelReplay += new RecordingManager.CancelReplayEH(OnPlayerReplayStarted);
	}
	private void Update()
	{
	}

	private void OnPlayerReplayStarted()
	{
	}
	
	private void OnDestroy()
	{
		RecordingManager.instance.OnPlayerReplayStarted -= new RecordingManager.PlayerReplayStartEH(OnPlayerReplayStarted);
		RecordingManager.instance.OnCancelReplay -= new RecordingManager.CancelReplayEH(OnPlayerReplayStarted);
	}
}
