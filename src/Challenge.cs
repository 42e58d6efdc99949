/*
 * Shows a name and a distance, and three seconds after each enable broadcasts OnMessageClose with
 * 0.5 to this object and its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class Challenge : MonoBehaviour
{
	//
	// global members
	//
	public Text myDistText;
	public Text myNameText;
	public Image myHeadImage;
	
	public float myTime;

	void OnEnable()
	{
		myTime = 3.0f;
	}
	
	void Update()
	{		
		if( myTime > 0.0f )
		{
			myTime -= Time.deltaTime;
			// OnEnable is the only reset, so this fires once per enable.
			if( myTime <= 0.0f )
			{
				gameObject.BroadcastMessage("OnMessageClose", 0.5f );
			}
		}
	} 

	public void setNameAndDistance( string aName, float aDistance )
	{
		myNameText.text = aName;
		myDistText.text = aDistance.ToString( "F1" ) + "m";
	}
}
