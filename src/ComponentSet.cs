using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ComponentSet : MonoBehaviour
{
	//
	// local members
	//

	// Remember all RectTransform(Graphic) of children. remember initial position for each
	protected List<RectTransform> myRectTransformObjectList = new List<RectTransform>();
	protected List<Vector2> myRectTransformAnchorPosMin = new List<Vector2>();
	protected List<Vector2> myRectTransformAnchorPosMax = new List<Vector2>();

	/// <summary>
	/// With aJustParentFlag set, only the parent is scanned; otherwise direct children are scanned
	/// too, but grandchildren are not.
	/// </summary>
	protected void FindTranformComponents(Transform parent, bool aJustParentFlag)
	{
		// Process component for parent
		FindRectTransform(parent);
		if( aJustParentFlag )
		{
			return;
		}
		
		// Search all children
		foreach (Transform child in parent)
		{
			// Children marked with UIEffectIgnoreObject are left out of the slide.
			if (child.GetComponent<UIEffectIgnoreObject>())
				continue;
			
			// Process component for child
			FindRectTransform(child);
		}
	}
	
	protected void FindRectTransform(Transform aTransform)
	{
		// Found RectTransform
		RectTransform rt = aTransform.GetComponent<RectTransform>();
		if( rt )
		{
			// Finded Graphic
			Image graphic = aTransform.gameObject.GetComponent<Image>();
			Text textElement = aTransform.gameObject.GetComponent<Text>();
			Button buttonElement = aTransform.gameObject.GetComponent<Button>();
			// Only elements with an Image, Text or Button are moved.
			if( graphic || textElement || buttonElement )
			{
				// Found 
				myRectTransformObjectList.Add( rt );
				
				// Remember anchor.min
				myRectTransformAnchorPosMin.Add(new Vector2(rt.anchorMin.x, rt.anchorMin.y));
				
				// Remember anchor.max
				myRectTransformAnchorPosMax.Add(new Vector2(rt.anchorMax.x, rt.anchorMax.y));
			}
		}
	}
	
	//
	// situation where you want to move something horizonally
	//
	protected void SetHorizonalPos(float aValue)
	{
		// reset all object positions
		for (int i=0; i<myRectTransformObjectList.Count; i++)
		{
			Vector2 initialPos = myRectTransformAnchorPosMin[i];
			// Elements left of center move left by their anchorMax.x, which is just enough to
			// clear the left edge; elements right of center move right by one full screen width.
			float direction = -myRectTransformAnchorPosMax[i].x;
			if( initialPos.x > 0.5f )
			{
				direction = 1.0f;
			}
			// Using the same offset for min and max keeps the element's size during the slide.
			Vector2 targetPos = initialPos + new Vector2(direction, 0f);
			
			// Update anchorMin of rectTransform
			Vector2 newAnchorMin = Vector2.Lerp(targetPos, initialPos, aValue);
			myRectTransformObjectList[i].anchorMin = newAnchorMin;
			
			initialPos = myRectTransformAnchorPosMax[i];
			targetPos = initialPos + new Vector2(direction, 0f);
			
			// Update anchorMax of rectTransform
			Vector2 newAnchorMax = Vector2.Lerp(targetPos, initialPos, aValue);
			myRectTransformObjectList[i].anchorMax = newAnchorMax;
		}
	}
	
	//
	// situation where you want to move something via the top/bottom
	//
	protected void SetVerticalPos(float aValue, bool aSlideDown)
	{
		// reset all object positions
		for (int i=0; i<myRectTransformObjectList.Count; i++)
		{
			Vector2 initialPos = myRectTransformAnchorPosMin[i];
			// Moves down by anchorMax.y to clear the bottom edge, or up by one screen height when
			// aSlideDown is set.
			float direction = -myRectTransformAnchorPosMax[i].y;
			if( aSlideDown )
			{
				direction = 1.0f;
			}

			Vector2 targetPos = initialPos + new Vector2(0f, direction);
			
			// Update anchorMin of rectTransform
			Vector2 newAnchorMin = Vector2.Lerp(targetPos, initialPos, aValue);
			myRectTransformObjectList[i].anchorMin = newAnchorMin;
			
			// Update anchorMax of rectTransform
			initialPos = myRectTransformAnchorPosMax[i];
			targetPos = initialPos + new Vector2(0f, direction);

			Vector2 newAnchorMax = Vector2.Lerp(targetPos, initialPos, aValue);
			myRectTransformObjectList[i].anchorMax = newAnchorMax;

		}
	}
}
