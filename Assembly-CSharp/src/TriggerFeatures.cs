/*
 * Trigger zones that change the bike's speed, its in-air rotation speed and the camera's field of
 * view. A quarter second after start, each instance records the bike's speed and rotation speed
 * and the camera's field of view into static fields shared by all zones. The disable options later
 * restore these values. Entering a zone whose collider has a BikeController in its parents applies
 * the chosen overrides. Restoring speed also eases the field of view back down, and the zoom
 * option eases it up to zoomValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class TriggerFeatures : MonoBehaviour {
    public bool enableSpeed;
    public bool disableSpeed;
    public bool enableInAirRotationSpeed;
    public bool disableInAirRotationSpeed;
    public bool enableZoomEffect;

    public float speed = 70;
    public float inAirRotationSpeed = 1;
    public float zoomValue = 55;

    /// <summary>
    /// Static, so all zones share one baseline, and each instance's GetBikeValues overwrites it.
    /// </summary>
    private static float actualSpeed;
    private static float actualInAirRotationSpeed;
    private static float actualCameraFOV;

    private int zoomFlag;

    // Use this for initialization
	void Start () {
        StartCoroutine(GetBikeValues());
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnTriggerEnter(Collider col) {
        if (col.gameObject.GetComponentInParent<BikeController>()!= null) {
            if (enableSpeed) {
                col.gameObject.GetComponentInParent<BikeController>().speed = speed;

            }
            if (disableSpeed) {
                col.gameObject.GetComponentInParent<BikeController>().speed = actualSpeed;
                StartCoroutine(ZoomIn());
                print("******ZoomIn");
                
            }

            if (enableInAirRotationSpeed) {
                col.gameObject.GetComponentInParent<BikeController>().inAirRotationSpeed = inAirRotationSpeed;
            }
            if (disableInAirRotationSpeed) {
                col.gameObject.GetComponentInParent<BikeController>().inAirRotationSpeed = actualInAirRotationSpeed;
            }
        }

        // Runs for any collider, not only the bike. Clearing the flag blocks restarts until
        // ZoomOut finishes.
        if (enableZoomEffect && Camera.main.fieldOfView <= actualCameraFOV) {
            print("enableZoomEffect");
            StartCoroutine(ZoomOut());
            enableZoomEffect = false;
        }
    }

    IEnumerator GetBikeValues () {
        yield return new WaitForSeconds(0.25f);
        actualSpeed = BikeController.instance.speed;
        actualInAirRotationSpeed = BikeController.instance.inAirRotationSpeed;
        actualCameraFOV = Camera.main.fieldOfView;
    }

    IEnumerator ZoomOut () {
        print("Zoomout............");
        // Each wait lasts at least a frame. Going from 40 to 55 takes about 76 steps of 0.2, then
        // the value snaps to zoomValue.
        while (Camera.main.fieldOfView <= zoomValue) {
            yield return new WaitForSeconds(0.0001f);
            Camera.main.fieldOfView += 0.2f;
        }
        Camera.main.fieldOfView = zoomValue;
        enableZoomEffect = true;
    }

    IEnumerator ZoomIn () {
        print("ZoomIn............");
        while (Camera.main.fieldOfView > actualCameraFOV) {
            yield return new WaitForSeconds(0.0001f);
            Camera.main.fieldOfView -= 0.2f;
        }
        Camera.main.fieldOfView = actualCameraFOV;
    }
}
