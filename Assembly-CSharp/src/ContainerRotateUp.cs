/*
 * Any collision with this object sets "IsUp" on the assigned container's Animator.
 */
using UnityEngine;

public class ContainerRotateUp : MonoBehaviour {
	public GameObject ContainerToRotate;

	void OnCollisionEnter(Collision collision)
	{
		ContainerToRotate.transform.GetComponent<Animator>().SetBool("IsUp",true);
	}
}
