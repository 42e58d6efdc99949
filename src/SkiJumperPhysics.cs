/*
 * Wraps the jumper's Rigidbody. Awake keeps the object across scene loads, places it at the
 * track's ramp start and pauses it, and callers then resume, pause or stop the simulation. Pausing
 * saves both velocities and makes the body kinematic, and resuming clears kinematic and adds them
 * back as velocity changes. Collision callbacks record whether the body touches the ramp or
 * landing mesh by tag, the time since that contact began, and the rotation from world up to the
 * latest contact normal.
 */
using UnityEngine;

public class SkiJumperPhysics : MonoBehaviour
{
	//
	// local members
	//
	private SkiJumperPhysics.CollisionSurface myCollisionSurface;
	private float myCollisionTime;
	private Rigidbody myRigidBody;
	private Vector3 myPausedSavedVelocity;
	private Vector3 myPausedSavedAngularVelocity;
	private Quaternion myCollisionSurfaceRotation = Quaternion.identity;

	//
	// local enums
	//
	public enum CollisionSurface
	{
		NONE, 
		RAMP, 
		LANDING
    }

	void Awake() 
	{
		// lets try to keep this object around longer than Awake
		DontDestroyOnLoad(gameObject);

		myRigidBody = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
		myRigidBody.velocity = Vector3.zero;
		myRigidBody.angularVelocity = Vector3.zero;

		// force the simulation to always start on the ramp
		Vector3 start_pos = TrackData.Instance().GetRampStartPos();
		gameObject.transform.position = start_pos;
		myRigidBody.position = start_pos;

		myCollisionSurface = CollisionSurface.NONE;

		// Starts paused, so nothing moves until onResumeSimulation; the velocities saved here are
		// the zeros just set.
		onPauseSimulation();
	}

	//
	// Use this for initialization
	//
	void Start()
	{
		myCollisionSurface = CollisionSurface.NONE;
		myCollisionTime = 0.0f;
	}

	//
	// FixedUpdate is called once per physics step
	//
	void FixedUpdate() 
	{
	    myCollisionTime += Globals.deltaTime();
	}

	public void OnStopSimulation()
	{
		myPausedSavedVelocity = Vector3.zero;
		myPausedSavedAngularVelocity = Vector3.zero;

		// Zeroing the saved values means a later resume adds no velocity.
		myRigidBody.isKinematic = true;
	}

	public void onPauseSimulation()
	{
		saveVelocity();
		myRigidBody.isKinematic = true;
	}
	
	public void onResumeSimulation()
	{
		myRigidBody.isKinematic = false;

		restoreVelocity();
	}

	public bool getSimulation()
	{
		// Returns true while paused or stopped, because it reports isKinematic.
		return myRigidBody.isKinematic;
	}

	//
	// save and restore velocity
	//
	public void saveVelocity()
	{
		myPausedSavedVelocity = myRigidBody.velocity;
		myPausedSavedAngularVelocity = myRigidBody.angularVelocity;
	}

	public void restoreVelocity()
	{
		// VelocityChange ignores mass, so the saved values are added straight onto the body's
		// velocity.
		myRigidBody.AddForce(myPausedSavedVelocity, ForceMode.VelocityChange);
		myRigidBody.AddTorque(myPausedSavedAngularVelocity, ForceMode.VelocityChange);
	}

	public bool isCollideingWithRamp()
	{
		return (myCollisionSurface == CollisionSurface.RAMP);
	}
	
	public bool isCollideingWithLanding()
	{
		return (myCollisionSurface == CollisionSurface.LANDING);
	}
	
    public Quaternion getCollisionSurfaceRotation()
    {
        return myCollisionSurfaceRotation;
    }

	void OnCollisionExit()
	{
		myCollisionTime = 0.0f;
		myCollisionSurface = CollisionSurface.NONE;
	}

	void OnCollisionEnter(Collision info) 
	{
		if (info.gameObject.tag == "RampCollideMesh") 
		{
			// Entering the same surface again keeps its timer running.
			if (myCollisionSurface != CollisionSurface.RAMP )
			{
				myCollisionTime = 0.0f;
				myCollisionSurface = CollisionSurface.RAMP;
			}
		}
		else if (info.gameObject.tag == "LandingCollideMesh") 
		{
			if (myCollisionSurface != CollisionSurface.LANDING )
			{
				myCollisionTime = 0.0f;
				myCollisionSurface = CollisionSurface.LANDING;
			}
		}

		CollisionCommon( info );
	}

	void OnCollisionStay(Collision info) 
	{
		CollisionCommon( info );
	}

	void CollisionCommon(Collision info)
	{
		// Only the first contact is used; the resulting rotation is identity when its normal
		// points straight up.
		ContactPoint contact = info.contacts[0];

		Vector3 rampNormal = new Vector3(0.0f, 1.0f, 0.0f);

		myCollisionSurfaceRotation = Quaternion.FromToRotation(rampNormal, contact.normal);
	}
}
