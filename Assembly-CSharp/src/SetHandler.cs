/*
 * Moves a repeating scenery piece to the end of its chain, using SetsManager's static end
 * positions and then advancing them, but only while changeDirection is right. Ground sets advance
 * by their length child's x scale, and sky pieces advance by SetsManager._skyLength.
 */
using UnityEngine;

public class SetHandler : MonoBehaviour {

	private int FAR_DISTANCE ;

	public Transform length;
    private float _length;

	// Use this for initialization

	void Start () 
	{
		_length = length.localScale.x;
		FAR_DISTANCE = 10;
	}

	void Update () 
	{
       
	}

    public void ChangeToLast()
    {
        if (SetsManager.instance.changeDirection == SetsManager.changeDir.right)
        {
            transform.position = new Vector3(SetsManager.lastPosition, transform.position.y, transform.position.z);

            // For example, lastPosition 50 and _length 20 move this set to x 50 and set
            // lastPosition to 70.
            SetsManager.lastPosition = transform.position.x + _length;
            print("lastPosition"+ SetsManager.lastPosition);
        }
    }

    public void ChangeSky()
    {
        if (SetsManager.instance.changeDirection == SetsManager.changeDir.right)
        {
            transform.position = new Vector3(SetsManager.skyLastPos, transform.position.y, transform.position.z);
            SetsManager.skyLastPos = transform.position.x + SetsManager._skyLength;
        }
    }
}
