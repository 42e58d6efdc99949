/*
 * Easing curves that map progress t in 0..1 to an eased value; each one returns 0 at t=0 and 1 at
 * t=1.
 */
using UnityEngine;

public class Maths {

	
	public static float QuadraticOut(float t)
	{
		return 2*t - t*t;
	}

	public static float QuadraticIn(float t)
	{
		return t * t;
	}

	/// <summary>
	/// Eases in and out by joining two halves: t=0.25 gives QuadraticIn(0.5)*0.5=0.125, t=0.75
	/// gives 0.5+QuadraticOut(0.5)*0.5=0.875, and the halves meet at 0.5.
	/// </summary>
	public static float Quadratic(float t)
	{
		if (t < 0.5f)
			return QuadraticIn (t * 2) * 0.5f;
		else
			return 0.5f + QuadraticOut (t * 2 - 1) * 0.5f;
	}

	/// <summary>
	/// Evaluate the sine between 0 and 1 starting at 0 and ending at 1.
	/// </summary>
	public static float Sine(float t)
	{
		return Mathf.Sin (t * Mathf.PI*0.5f);
	}

	// Bounce easing curve (as a function since AnimationCurves are serializable)
	public static float Bounce(float t)
	{
		// Four parabolas with the same curvature, each one lower and shorter than the last; at t=1
		// the last branch gives 7.5625*0.0454546^2+0.984375, which is about 1.
		if(t < 0.363636f)
		{
			t = 7.5625f*t*t;                                        
		}                                                                             
		else if(t < 0.727272f)                                          
		{                                                                             
			float bouncy = 7.5625f;                                       
			t -= 0.545454f;
			t = (bouncy*t*t + 0.75f);                               
		}                                                                         
		else if(t < 0.90909f)                                           
		{                                                                             
			float bouncy = 7.5625f;      
			t -= 0.818181f;
			t = (bouncy*t*t + 0.9375f);                             
		}                                                                             
		else                                                              
		{                                                                             
			float bouncy = 7.5625f;   
			t -= 0.9545454f;
			t = (bouncy*t*t + 0.984375f);                           
		}
		return t;
	}
}
