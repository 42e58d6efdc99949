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
	public static float Bounce(float val)
	{
		if(val < 0.363636f)
		{
			val = 7.5625f*val*val;                                        
		}                                                                             
		else if(val < 0.727272f)                                          
		{                                                                             
			float bouncy = 7.5625f;                                       
			float deBouncy = val - 0.545454f;
			val = deBouncy;                                               
			val = (bouncy*val*val + 0.75f);                               
		}                                                                         
		else if(val < 0.90909f)                                           
		{                                                                             
			float bouncy = 7.5625f;      
			float bouncyTwo = val - 0.818181f;
			val = bouncyTwo;                               
			val = (bouncy*val*val + 0.9375f);                             
		}                                                                             
		else                                                              
		{                                                                             
			float bouncy = 7.5625f;   
			float bouncyTwo = val - 0.9545454f;
			val = bouncyTwo;                                           
			val = (bouncy*val*val + 0.984375f);                           
		}
		return val;
	}
}
