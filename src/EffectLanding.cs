/*
 * Plays a one-shot burst from a child particle system, scaling emission rate, start speed and
 * start size by Force against the base values read in Start.
 */
using UnityEngine;

public class EffectLanding : MonoBehaviour
{
	//
	// local members
	//
	private ParticleSystem vEffect;
	private ParticleSystem.MainModule vMain;
	private ParticleSystem.EmissionModule vEmit;
	private float vBaseSpeed;
	private float vBaseRate;
	private float vBaseSize;

	//
	// global members
	//
	[Range(0, 1)]
	public float Force = 0;

	void Start()
	{
		vEffect = GetComponentInChildren<ParticleSystem>();
		vMain = vEffect.main;
		vEmit = vEffect.emission;
		vBaseSpeed = vMain.startSpeedMultiplier;
		vBaseSize = vMain.startSizeMultiplier;
		vBaseRate = vEmit.rateOverTimeMultiplier;
	}

	void Update()
	{
			if (Force > 0)
			{
				// The rate never drops below half of base: a Force of 0.2 gives 0.6 of base rate.
				vEmit.rateOverTimeMultiplier = vBaseRate * ((Force * 0.5f) + 0.5f);
				vMain.startSpeedMultiplier = vBaseSpeed * Force;
				vMain.startSizeMultiplier = vBaseSize * Force;
				
				vEffect.Play();
				// The reset makes each nonzero Force set fire exactly one burst.
				Force = 0f;
			}
	}
}
