/*
 * Any collision with this object sets the Animator bool "IsDown".
 */
using UnityEngine;

public class ContainerAnimation : MonoBehaviour {

	void OnCollisionEnter(Collision collision)
	{
		
		transform.GetComponent<Animator>().SetBool("IsDown",true);
	}
}
