/*
 * Hides a target object and shows an effect when something enters this trigger while the bike has
 * not crashed. Once the bike crashes, both are put back after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




public class DisableObject : MonoBehaviour {
    public GameObject objectToDisable;
    public GameObject destroyEffect;
    /// <summary>
    /// Set to -1 when the restore starts, so Update starts it only once; a later trigger entry
    /// resets it to 1.
    /// </summary>
    private int isCollided;


    void Start () {
        objectToDisable.gameObject.SetActive(true);
        print("Disable****************************");
    }

    void Update () {
        if (BikeController.crashed && isCollided != -1) {
            isCollided = -1;
            StartCoroutine(EnableTargetObject());
        }
    }

    void OnTriggerEnter(Collider col) {
        if (!BikeController.crashed) {
            isCollided = 1;
            objectToDisable.gameObject.SetActive(false);
            destroyEffect.gameObject.SetActive(true);
        }
    }

    IEnumerator EnableTargetObject () {
        yield return new WaitForSeconds(5);
        destroyEffect.gameObject.SetActive(false);
        objectToDisable.gameObject.SetActive(true);
        print("Disable****************************");

    }
}
