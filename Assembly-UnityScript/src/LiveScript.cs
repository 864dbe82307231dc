/*
 * Keeps the first instance alive across scene loads and destroys any later copy as it wakes.
 */
using UnityEngine;

[System.Serializable]
public class LiveScript : MonoBehaviour {

	public static bool isCreated = false;
	
	public virtual void Awake (){
if(isCreated)
			Destroy(gameObject);
		else{
			DontDestroyOnLoad(gameObject);
			isCreated = true;	
		}
	}
	
	public virtual void Update () {
	}public virtual void Main(){}
}
