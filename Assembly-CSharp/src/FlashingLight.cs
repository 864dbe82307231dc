/*
 * Flickers this object's Light: each physics step turns it on with about ninety percent chance,
 * otherwise off.
 */
using System;
using UnityEngine;


public class FlashingLight:MonoBehaviour
{
	private Light flashingLight;


	void Start()
	{
		flashingLight = this.gameObject.GetComponent<Light>();
		flashingLight.enabled = false;
	}

	void FixedUpdate()
	{
		float x = UnityEngine.Random.value;		
		if (x <= 0.9f)
		{
			flashingLight.enabled = true;
		}
		else
		{
			flashingLight.enabled = false;
		}
	}
	
}
