using UnityEngine;

[System.Serializable]
public class Buldozer : MonoBehaviour {
		
	// Use this for initialization
	public virtual void Start () {
		GetComponent<Animation>()["Buldozer"].speed = 3.2f;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}public virtual void Main(){}
}
