/*
 * Holds one level's number, lock flag, completion flag and star count; ToString joins them with
 * colons.
 */
using UnityEngine;

public class DataStore 
{
	public int levelNo;
	public bool isLevelLocked;
	public bool isLevelCompleted;
	public int star;

	public DataStore (){}
	public DataStore(int levelNo, bool isLevelLocked, bool isLevelCompleted, int star){
		this.levelNo = levelNo;
		this.isLevelLocked = isLevelLocked;
		this.isLevelCompleted = isLevelCompleted;
		this.star = star;
	}

	/// <summary>
	/// Example: level 3, unlocked, completed, 2 stars gives "3:False:True:2".
	/// </summary>
	public string ToString(){
		return string.Empty + levelNo + ":" + isLevelLocked + ":" + isLevelCompleted + ":" + star;
	}
}
