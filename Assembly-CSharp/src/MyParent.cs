/*
 * Exposes one Transform, myParent, settable from the Inspector.
 */
using UnityEngine;

internal class MyParent : MonoBehaviour
{
    public Transform myParent;
}
