using UnityEngine;

public class RandomSpeed : MonoBehaviour
{
	//
	// local members
	//
	private Animator anim;

	[Range(0, 10)]
	public float RandomFrom = 1f;

	[Range(0, 10)]
	public float RandomTo = 1f;

	void Start()
	{
		// Each instance gets its own speed, so copies of the same animation drift out of step.
		anim = GetComponent<Animator>();

		// Makes the animation not match the length
		anim.speed = Random.Range(RandomFrom, RandomTo);
	}
}
