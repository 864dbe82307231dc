/*
 * Lays out scenery sets and sky pieces end to end along x at startup and publishes the next free x
 * positions and the lengths in static fields. Awake instantiates MAX_SETS copies of setPrefab
 * under setReference and MAX_SKYBOX copies of skyPrefab under skySpawnPoint, placing each one
 * where the previous one ends. SetHandler later reads and advances lastPosition and skyLastPos to
 * move a piece to the end of its chain.
 */
using UnityEngine;

public class SetsManager : MonoBehaviour {

    public Transform setPrefab;
    public Transform setReference;

    GameObject set1;
    GameObject set2;
    GameObject set3;

    public enum changeDir
    {
        down,
        Up,
        right,
        left
    }

    public changeDir changeDirection;
    public static SetsManager instance;

    public static int countSets;

    float targetPos;
    float targetLength;

    public static float lastPosition;

    private int MAX_SETS;

    public static float length;

    [HideInInspector]
    public Transform lengthObjRef;

    void Awake()
    {
        instance = this;
        MAX_SKYBOX = 3;
        MAX_SETS = 2;

        countSets = 0;

        GameObject[] _set = new GameObject[MAX_SETS];

        // Set length comes from the local x scale of the prefab's length child, while the sky
        // length below uses world (lossy) scale.
        lengthObjRef = setPrefab.GetComponent<SetHandler>().length;

        lastPosition = setReference.position.x;

        for (int i = 0; i < MAX_SETS; i++) {
            _set[i] = Instantiate(setPrefab.gameObject, new Vector3(0, 0, 0), setPrefab.localRotation);
            length = lengthObjRef.localScale.x;
            _set[i].transform.SetParent(setReference);
            _set[i].transform.position = new Vector3(lastPosition, setReference.position.y, setReference.position.z);
            _set[i].gameObject.tag = "ignore";
            // For example, setReference at x 0 with a length of 50 places the sets at 0 and 50 and
            // leaves lastPosition at 100.
            lastPosition = _set[i].transform.position.x + length;
        }

        _skyLength =  skyPrefab.GetComponent<SetHandler>().length.lossyScale.x;
        print("_skylength " + _skyLength);

        skyLastPos = skySpawnPoint.position.x;
        for (int i = 0; i < MAX_SKYBOX; i++)
        {
            GameObject skybox = Instantiate(skyPrefab.gameObject, new Vector3(0, 0, 0), skyPrefab.transform.localRotation);
            skybox.transform.SetParent(skySpawnPoint);
            skybox.transform.position = new Vector3(skyLastPos, skySpawnPoint.position.y, skySpawnPoint.position.z);
            skyLastPos = skybox.transform.position.x + _skyLength;
        }
    }

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
      
	}

    #region Sky Handling

    public GameObject skyPrefab;
    public Transform skySpawnPoint;

    public static float _skyLength;
    public static float skyLastPos;

    private int MAX_SKYBOX;
    #endregion

}
