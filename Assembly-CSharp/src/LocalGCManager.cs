/*
 * Signs the local user into Unity's Social API on mobile, then loads and logs the scores of the
 * leaderboard whose id is set in the inspector. Start publishes this component as agent and copies
 * the id into the static LEADERBOARD_ID before authenticating. The static IsAuthenticated flag
 * keeps a later instance from signing in again. ReportScore submits only after that flag is set.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;
public class LocalGCManager : MonoBehaviour {
	
	public string leaderBoardId = "id";
	
	public static string LEADERBOARD_ID;
	
	public static bool IsAuthenticated;

	private ILeaderboard m_Leaderboard;
	
	public static LocalGCManager agent;

	void Start () {
        agent = this;
		LEADERBOARD_ID = leaderBoardId;
		
		if (!IsAuthenticated) {
			AuthenticateLocalUser ();
		}
	    print("LeaderboardId : "+LEADERBOARD_ID);
	}
	
	
	
	private void AuthenticateLocalUser () {

        // On any other platform the flag stays false, so ReportScore only logs a failure there.
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
        {
            return;
        }


		Social.localUser.Authenticate ( (bool success) => {
			if (success) {
				IsAuthenticated = true;
                Debug.Log("Authentication successful");
				
				string userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id + 
						"\nIsUnderage: " + Social.localUser.underage;
			    Debug.Log(userInfo);
				
				// Reads the static id when the callback runs, by which time Start has already
				// filled it.
				InitLeaderboard (LEADERBOARD_ID);
				
			} else {
			    Debug.Log("Authentication failed");
			}
		});
	}
	
	
	private void InitLeaderboard (string leaderboardId) {
		m_Leaderboard = Social.CreateLeaderboard ();
		m_Leaderboard.id = leaderboardId;
		
		m_Leaderboard.LoadScores (delegate(bool result) {
			DidLoadLeaderboard(result);
		});
	}
	
	public void DidLoadLeaderboard (bool result) {
        Debug.Log("Received " + m_Leaderboard.scores.Length + " scores");
		foreach (IScore score in m_Leaderboard.scores) {
			Debug.Log (score);
		}
	}
	
	public void ReportScore (long score, string leaderboardID) {
		if(IsAuthenticated) {
			Debug.Log ("Reporting score " + score + " on leaderboard " + leaderboardID);
			Social.ReportScore (score, leaderboardID, delegate(bool success) {
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		} else {
			Debug.Log("Failed: User not authenticated!");
		}
	}
	

}
