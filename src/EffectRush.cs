/*
 * Scales a child particle system's emission rate, start speed and start alpha by Speed, using base
 * values read in Start, and reapplies them only when Speed changes.
 */
using UnityEngine;

public class EffectRush : MonoBehaviour
{
	//
	// local members
	//
	private ParticleSystem vEffect;
	private ParticleSystem.MainModule vMain;
	private ParticleSystem.EmissionModule vEmit;
	private float vSpeed = -1; // none yet, so the first Update applies Speed
	private float vBaseSpeed;
	private float vBaseRate;
	private Color vBaseColor;

	//
	// global members
	//
	[Range(0, 1)]
	public float Speed = 0;

	void Start()
	{
	    vEffect = GetComponentInChildren<ParticleSystem>();
        vMain = vEffect.main;
        vEmit = vEffect.emission;
		vBaseSpeed = vMain.startSpeedMultiplier;
		vBaseRate = vEmit.rateOverTimeMultiplier;
		vBaseColor = vMain.startColor.color;
	}

	void Update()
	{
			// A Speed of 0 stops emission and makes new particles fully transparent, while 1
			// restores the base values.
			if (Speed != vSpeed)
			{
				vSpeed = Speed;

				vEmit.rateOverTimeMultiplier = vBaseRate * vSpeed;
				vMain.startSpeedMultiplier = vBaseSpeed * vSpeed;
				vMain.startColor = new Color(vBaseColor.r, vBaseColor.g, vBaseColor.b, vBaseColor.a * vSpeed);
			}
	}
}
