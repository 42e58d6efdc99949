using UnityEngine;
using UnityEngine.UI;

//-----------------------------------------------------------
//-----------------------------------------------------------
/// <summary>
/// Starts the screen transitions: each one is an overlay (a Transition) made as the last child of
/// canvasObject. An in covers the screen and is held; the out that follows releases it and uncovers.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	public enum TransitionFormula
	{
		QUADRATIC,
		QUADRATIC_IN,
		QUADRATIC_OUT
	};

	public enum Effect
	{
		FADE
	};

	enum State
	{
		FINISHED,
		IN,
		IN_HELD,
		OUT
	};

	// bl/tr are the overlay's anchorMin/anchorMax, from uncovered to covered.
	[System.Serializable]
	public class TransitionData
	{
		public Vector2 m_bl_from;
		public Vector2 m_tr_from;
		public Vector2 m_bl_to;
		public Vector2 m_tr_to;
	}

	public GameObject canvasObject;

	// A fade covers the whole canvas all the time; only its alpha changes.
	TransitionData myFadeData = new TransitionData { m_bl_from = Vector2.zero, m_tr_from = new Vector2(1.0f, 1.0f), m_bl_to = Vector2.zero, m_tr_to = new Vector2(1.0f, 1.0f) };

	TransitionFormula myFormula = TransitionFormula.QUADRATIC;
	Effect myEffect = Effect.FADE;
	Color myColor = Color.black;
	State myState = State.FINISHED;
	Transition myOverlay;

	static TransitionManager s_instance = null;

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	void Awake()
	{
		s_instance = this;
	}

	public static TransitionManager Instance()
	{
		return s_instance;
	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	public void SetCanvas(GameObject aCanvas)
	{
		canvasObject = aCanvas;
	}

	public void SetTransitionFomula(TransitionFormula aFormula)
	{
		myFormula = aFormula;
	}

	public void SetColor(Color aColor)
	{
		myColor = aColor;
	}

	// Called by the overlay when an in has covered the screen, or by a scene that starts covered.
	public void SetTransitionInHeld()
	{
		myState = State.IN_HELD;
	}

	// Called by the overlay when an out has uncovered the screen, or by a scene that starts clear.
	public void SetTransitionFinished()
	{
		myState = State.FINISHED;
	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	public void TransitionIn(float aSeconds)
	{
		TransitionIn(Effect.FADE, aSeconds);
	}

	public void TransitionIn(Effect aEffect, float aSeconds)
	{
		// The screen is already covered, or about to be.
		if (myState == State.IN || myState == State.IN_HELD)
		{
			return;
		}
		myState = State.IN;
		StartOverlay(aEffect, aSeconds, true);
	}

	public void TransitionOut(float aSeconds)
	{
		TransitionOut(Effect.FADE, aSeconds);
	}

	public void TransitionOut(Effect aEffect, float aSeconds)
	{
		// An in that has not reached held yet is replaced too: an out can come in the same frame
		// as the in's end, before the overlay reports it held.
		if (myState == State.FINISHED || myState == State.OUT)
		{
			return;
		}
		myState = State.OUT;
		StartOverlay(aEffect, aSeconds, false);
	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	public float ApplyTransitionFormula(float t)
	{
		switch (myFormula)
		{
			case TransitionFormula.QUADRATIC_IN:
				return Maths.QuadraticIn(t);
			case TransitionFormula.QUADRATIC_OUT:
				return Maths.QuadraticOut(t);
			default:
				return Maths.Quadratic(t);
		}
	}

	public float ApplyAlphaFormula(float t)
	{
		if (myEffect == Effect.FADE)
		{
			return t;
		}
		return 1.0f;
	}

	//-----------------------------------------------------------
	//-----------------------------------------------------------
	/// <summary>
	/// Releases the overlay before it and starts a new one. The old one is stopped as well, since
	/// Destroy waits for the end of the frame and its late held or finished call would undo the
	/// state set here. The state is set before the start, because a near-zero time ends at once.
	/// </summary>
	void StartOverlay(Effect aEffect, float aSeconds, bool aIsIn)
	{
		myEffect = aEffect;

		if (myOverlay)
		{
			myOverlay.StopAllCoroutines();
			myOverlay.ReleaseAllTransitions();
		}
		myOverlay = null;

		// Without a live canvas there is nothing to draw on: the transition ends at once.
		if (!canvasObject || !canvasObject.activeInHierarchy)
		{
			myState = aIsIn ? State.IN_HELD : State.FINISHED;
			return;
		}

		GameObject overlay = new GameObject("Transition", typeof(RectTransform), typeof(Image), typeof(Transition));
		RectTransform rect = overlay.GetComponent<RectTransform>();
		rect.SetParent(canvasObject.transform, false);
		rect.sizeDelta = Vector2.zero;
		rect.anchoredPosition = Vector2.zero;

		myOverlay = overlay.GetComponent<Transition>();
		myOverlay.StartCoroutine(myOverlay.StartIt(myFadeData, aSeconds, aIsIn, myColor));
	}
}
