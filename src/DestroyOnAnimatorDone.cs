/*
 * Destroys this object once its Animator's base layer is in state "Done", or at once without an
 * Animator.
 */
using UnityEngine;

public class DestroyOnAnimatorDone : MonoBehaviour
{
	private Animator animator;

	void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	void Update ()
	{
		if(animator == null || animator.GetCurrentAnimatorStateInfo(0).IsName("Done")){
			Destroy(gameObject);
		}
	}
}
