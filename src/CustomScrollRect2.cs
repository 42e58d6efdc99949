/*
 * Drives a vertical, snapping list built from the RectTransform children of myChildContainer, fed
 * by drag events. The scroll position is one value from 0 to 1. Update adds drag speed to it,
 * eases it onto a child once the finger has lifted and coasting ends, and repositions every child
 * from it. It also passes each child's closeness to that position to its
 * CustomScrollRectComponent. Init must run whenever the children change, because it rebuilds the
 * list and the per-child step that all the offset maths uses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CustomScrollRect2 : MonoBehaviour, IEndDragHandler, IDragHandler, IBeginDragHandler
{
    public Text myDebugText;
    private bool myBeingDragged;
    /// <summary>
    /// Filled by Init from the container's direct children in hierarchy order; child i sits at
    /// scroll offset i * myObjectSplitDist.
    /// </summary>
    private List<RectTransform> myChildObjects = new List<RectTransform>();

    /// <summary>
    /// The last index chosen by a closest-child search or a snap, read by the selection getters.
    /// </summary>
    private int myClosestIndex = 0;

    enum DragDirection{UP, DOWN};
    private DragDirection myLastDragDirection;
    public GameObject myChildContainer;
    
    void Start()
    {
        Init();
    }
    /// <summary>
    /// Empties only the list: the children stay in the scene, and Update stops moving them until
    /// Init runs again.
    /// </summary>
    public void RemoveChildObjects()
    {
        myChildObjects.Clear();
    }

    public void Init()
    {
        if(myChildObjects.Count > 0)
            myChildObjects.Clear();
        
        myClosestIndex = 0;
        foreach (RectTransform t in myChildContainer.transform)
        {
            myChildObjects.Add(t);
        }
        // With no children the step keeps its old value and nothing is positioned.
        if (myChildObjects.Count == 0)
            return;
        // Offset step between neighbouring children, e.g. 5 children give 0.25; a single child
        // gets a step of 1.
        myObjectSplitDist = 1.0f / Mathf.Max(1, myChildObjects.Count-1);
        PositionChildren(0.0f);
	}

    /// <summary>
    /// Lays the children in a column spaced 1.25 child heights apart, using the first child's size,
    /// then shifts them all up by aOffset's share of the column. E.g. 5 children 100 tall span
    /// 4*125=500, so aOffset 0.5 raises each by 250 and brings child 2 to the container's local
    /// position.
    /// </summary>
    public void PositionChildren(float aOffset)
    {
        if (myChildObjects.Count == 0)
            return;
        float h = myChildObjects[0].rect.height;
        float hw = myChildObjects[0].rect.width * 0.5f;
        float splitSpace = h * 1.25f;
        float distSpace = (myChildObjects.Count - 1) * splitSpace;
        float offset = distSpace * aOffset;
        for (int i = 0; i < myChildObjects.Count; i++)
        {
            Vector3 chidStartpos = new Vector3(-hw, -splitSpace * i, 0.0f);
            Vector3 newPos = myChildContainer.transform.localPosition + chidStartpos;
            newPos.y += offset;
            myChildObjects[i].localPosition = newPos;
        }
    }
    public int GetItemSelectedIndex()
    {
        return myClosestIndex;
    }
    /// <summary>
    /// There is no bounds check, so aIndex must be below GetNumChildObjects().
    /// </summary>
    public RectTransform GetItemIndex(int aIndex)
    {
        return myChildObjects[aIndex];
    }
    /// <summary>
    /// Needs at least one child; on an empty list the indexer throws.
    /// </summary>
    public GameObject GetItemSelected()
    {
        return myChildObjects[myClosestIndex].gameObject;
    }
    public int GetNumChildObjects()
    {
        return myChildObjects.Count;
    }
    /// <summary>
    /// Returns -1 when aItem's transform is not in the list.
    /// </summary>
    public int findIndex(CustomScrollRect2 aItem)
    {
        // the child whose transform carries aItem
        return myChildObjects.FindIndex(d => d == aItem.transform);
    }
	/// <summary>
	/// Scroll position, kept within 0..1 by Update: 0 puts child 0 at the container and 1 puts the
	/// last child there.
	/// </summary>
	private float myScrollOffset;
	private float myDragDelta;
	private float myScrollDragSpeed;
	/// <summary>
	/// Time since the finger lifted, scaled to 0..1. Each drag event resets it to 0; it fades the
	/// coast speed and starts the snap once it reaches 1.
	/// </summary>
	private float myDragOffTime;
	/// <summary>
	/// Frame of the latest OnDrag, used to spot a finger that is held down but not moving.
	/// </summary>
	private int myDragFrame;
    private float myObjectSplitDist;

    /// <summary>
    /// Snap animation: the scroll eases from start to end as its time runs from 0 to 1, and
    /// mySnapToTarget marks it as running.
    /// </summary>
    private float mySnapTargetScrollStart;
    private float mySnapTargetScrollEnd;
    private float mySnapTargetScrollTime;
    private bool mySnapToTarget = false;


	void Update () {

		if (!myBeingDragged)
		{
			// Grows 1.5 per second, so coasting lasts about two thirds of a second before a snap
			// target is picked.
			myDragOffTime = Mathf.Min(myDragOffTime + Time.deltaTime*1.5f,1f);
			// Picks a target only once when coasting ends; the flag then keeps later frames in the
			// easing branch.
			if (myDragOffTime >= 1.0f && !mySnapToTarget)
			{
				int index = FindClosestChildWithDirection();
				SnapScrollToChild(index);
			}
            else if(mySnapToTarget)
            {
                // The time grows 4 per second, so a snap takes a quarter second. It is advanced
                // after being read, so each frame uses the previous frame's progress.
                float snapProgress = Maths.QuadraticOut(mySnapTargetScrollTime);
                myScrollOffset = Mathf.Lerp(mySnapTargetScrollStart, mySnapTargetScrollEnd, snapProgress);
                mySnapTargetScrollTime = Mathf.Min(mySnapTargetScrollTime + 4.0f * Time.deltaTime, 1.0f);
            }
		}

		// A finger held still sends no drag, so the last drag's delta stops here.
		if (myBeingDragged && Time.frameCount - myDragFrame > 1)
			myDragDelta = 0.0f;

		// Coast speed is the last drag delta weighted by Maths.QuadraticOut of 1 - myDragOffTime,
		// so the weight follows the coast timer, which every drag event resets.
		float t = Maths.QuadraticOut(1.0f-myDragOffTime);
		myScrollDragSpeed = myDragDelta * t;   
		myScrollOffset += myScrollDragSpeed; 
		// Clamped so that drifting past either end stops at the first or last child.
		if(myScrollOffset > 1.0f)
			myScrollOffset = 1.0f;
		else if(myScrollOffset < 0.0f)
			myScrollOffset = 0.0f;
		
        PositionChildren(myScrollOffset);

        // Gives each child that has a CustomScrollRectComponent its closeness to the scroll
        // position, and the low flag passed here is false.
        for(int i = 0; i < myChildObjects.Count; i++)
        {
            float dist = GetChildRatioToScrollPos(i);
            CustomScrollRectComponent crc = myChildObjects[i].gameObject.GetComponent<CustomScrollRectComponent>();
            if (crc)
                crc.SetActive(dist, false);

        }
	}

    /// <summary>
    /// Cancels any running snap so the finger takes over at once.
    /// </summary>
    public void OnBeginDrag(PointerEventData data)
    {
        mySnapToTarget = false;
        myBeingDragged = true;
        myDragOffTime = 0.0f;
    }
    public void OnDrag(PointerEventData data)
    {
        mySnapToTarget = false;
        myBeingDragged = true;
        myDragOffTime = 0.0f;
        myDragFrame = Time.frameCount;

		// Scaling by 1/count keeps a swipe moving about the same number of items whatever the list
		// length, since the whole list spans offset 0..1.
		float inverseItemCount = 1.0f / myChildObjects.Count;

        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_ROULETTE);

		// Converts pointer pixels to a UI space 1024 units tall, so the speed does not depend on
		// resolution; e.g. on a 2048-pixel-tall screen a 10-pixel move counts as 5.
		float uiScreenRatio = 1024.0f;
		float screenToUIRatio = uiScreenRatio / Screen.height;
		
		float uiDelta = (data.delta.y * screenToUIRatio);
		// Also scaled by frame time, giving an offset change that Update adds every frame; e.g. 5
		// units, 5 children and 1/60 s give 5*(1/60)*0.02 ≈ 0.0017.
		myDragDelta =  uiDelta* (Time.deltaTime * (inverseItemCount * 0.1f));
		   
		  
        // The direction is kept for the snap search, and a move of zero counts as DOWN.
        if(uiDelta > 0)
        {
            myLastDragDirection = DragDirection.UP;
        }
        else
        {
            myLastDragDirection = DragDirection.DOWN;
        }
    }
    public void OnEndDrag(PointerEventData data)
    {
        mySnapToTarget = false;
        myBeingDragged = false;
        myDragOffTime = 0.0f;
    }
    /// <summary>
    /// Picks the child whose offset i*step is nearest the scroll position. Starting from distance 1
    /// lets index 0 win when nothing is closer, and ties keep the lower index. The result is also
    /// stored as the selection.
    /// </summary>
    public int FindClosestChild()
    {
        int index = 0;
        float closestDistance = 1.0f;
        for (int i = 0; i < myChildObjects.Count; i++)
        {
            float p = myObjectSplitDist * i; 
            float distance = Mathf.Abs(myScrollOffset - p);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                index = i;
            }
        }
        myClosestIndex = index;
        return index;
    }
    /// <summary>
    /// Like FindClosestChild, but shifts every child's offset a quarter step against the last drag,
    /// so the snap leans the way the list was moving. E.g. with step 0.25 and scroll 0.1 the plain
    /// search picks child 0, but after an UP drag child 1 sits at 0.1875, which is 0.0875 away
    /// against child 0's 0.1625, so child 1 wins.
    /// </summary>
    public int FindClosestChildWithDirection()
    {
        int index = 0;
        float closestDistance = 1.0f;
        for (int i = 0; i < myChildObjects.Count; i++)
        {
            float p = myObjectSplitDist * i;
            if(myLastDragDirection == DragDirection.UP)
            {
                p = p - myObjectSplitDist * 0.25f;
            }
            else
            {
                p = p + myObjectSplitDist * 0.25f;
            }
            float distance = Mathf.Abs(myScrollOffset - p);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                index = i;
            }
        }
        myClosestIndex = index;
        return index;
    }

    /// <summary>
    /// True once the scroll position is past this child's offset, so children before the current
    /// one count as low; indices past the end give false.
    /// </summary>
    public bool isChildObjectLow(int aIndex)
    {
        if (aIndex >= myChildObjects.Count)
            return false;

        float p = myObjectSplitDist * aIndex;
        if (myScrollOffset > p)
            return true;
        
        return false;
    }

    /// <summary>
    /// Jumps without animation. If a snap is still running, its easing overwrites this position on
    /// the next frame.
    /// </summary>
    public void SetScrollPosToChild(int aIndex)
    {
        if (aIndex >= myChildObjects.Count)
            return;

        myScrollOffset = myObjectSplitDist * aIndex;
    }

    /// <summary>
    /// Starts a quarter-second eased move from the current position to the child's offset and makes
    /// that child the selection. Setting myDragOffTime to 1 removes any coast drift while the move
    /// runs.
    /// </summary>
    public void SnapScrollToChild(int aIndex)
    {
        if (aIndex >= myChildObjects.Count)
            return;
        
        mySnapTargetScrollEnd = myObjectSplitDist * aIndex;
            
        mySnapTargetScrollStart = myScrollOffset;
        mySnapTargetScrollTime = 0.0f;

        myDragOffTime = 1.0f;
        mySnapToTarget = true;
        myBeingDragged = false;
        myClosestIndex = aIndex;
    }
    /// <summary>
    /// Gives 1 when the scroll sits on the child and falls linearly to 0 one step away; e.g. step
    /// 0.25, scroll 0.3 and child 1 give 1 - 0.05/0.25 = 0.8.
    /// </summary>
    public float GetChildRatioToScrollPos(int aIndex)
    {
        float dist = Mathf.Abs(myScrollOffset - (aIndex * myObjectSplitDist));
        float ratio = dist / myObjectSplitDist;
        if (ratio > 1.0f)
            ratio = 1.0f;
        return 1.0f - ratio;
    }


}
