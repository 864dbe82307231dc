using UnityEngine;
public class Floater : MonoBehaviour
{
    public float degreesPerSecond = 15.0f;
    public float amplitude = 0.5f;
    public float frequency = 1f;
    // Position Storage Variables
    Vector3 posOffset = new Vector3();
    Vector3 temPos = new Vector3();
    // Use this for initialization
    void Start()
    {
        // Store the starting position of the object
        posOffset = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Spin object around the world y axis
        transform.Rotate(new Vector3(0f, Time.deltaTime * degreesPerSecond, 0f), Space.World);
        temPos = posOffset;
        // With frequency 1 the object bobs once every 2 seconds, its y ranging from posOffset.y -
        // amplitude to posOffset.y + amplitude.
        temPos.y += Mathf.Sin(Time.fixedTime * Mathf.PI * frequency) * amplitude;
        transform.position = temPos;
    }
}
