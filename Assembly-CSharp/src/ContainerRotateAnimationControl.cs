/*
 * Any collision with this object sets the Animator bool "IsRotate".
 */
using UnityEngine;

public class ContainerRotateAnimationControl : MonoBehaviour {

	void OnCollisionEnter(Collision collision)
	{
		transform.GetComponent<Animator>().SetBool("IsRotate",true);
	}
}
