/*
 * Stores a bone's size, two hidden serialized identifiers, and a position index that starts at -1.
 */
using UnityEngine;

public class GhostBone : MonoBehaviour {

    public int size;

    [SerializeField]
    [HideInInspector]
    public string id;
    [SerializeField]
    [HideInInspector]
    public string ObjectID;

    [SerializeField]
    public int position = -1;
}
