using UnityEngine;

/// <summary>
/// Holds two Inspector flags. There is no behaviour here.
/// </summary>
public class TestGameWinLoss : MonoBehaviour {

	public bool gameWin;
	public bool gamelost;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
