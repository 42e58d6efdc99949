/*
 * Gives the world position and rotation of six named body parts of a jumper model, each a
 * GameObject assigned in the Inspector, and falls back to this object's own transform.
 */
using UnityEngine;

public class JumperBones : MonoBehaviour
{
    /// <summary>
    /// Values 0 to 5 choose a part; any other value cast to BodyBones goes to the default branch
    /// and returns this object's transform.
    /// </summary>
    public enum BodyBones : int
    {
        HEAD = 0,
        LEFT_FOOT,
        RIGHT_FOOT,
        RIGHT_SHOULDER,
        LEFT_ARM,
        RIGHT_HAND,

    }

    public GameObject myBodyPartHead;
    public GameObject myBodyPartLeftFoot;
    public GameObject myBodyPartRightFoot;
    public GameObject myBodyPartRightShoulder;
    public GameObject myBodyPartLeftArm;
    public GameObject myBodyPartRightHand;

    /// <summary>
    /// Only the head reference is tested. When it is unassigned, every bone, not just the head,
    /// reports this object's position; once it is set, the other five parts are read directly.
    /// </summary>
    public Vector3 getBonePosition(BodyBones aBone)
    {        
        if(myBodyPartHead == null){return transform.position;}

        switch(aBone)
        {
            case BodyBones.HEAD: return myBodyPartHead.transform.position;
            case BodyBones.LEFT_FOOT: return myBodyPartLeftFoot.transform.position;
            case BodyBones.RIGHT_FOOT: return myBodyPartRightFoot.transform.position;
            case BodyBones.RIGHT_SHOULDER: return myBodyPartRightShoulder.transform.position;
            case BodyBones.LEFT_ARM: return myBodyPartLeftArm.transform.position;
            case BodyBones.RIGHT_HAND: return myBodyPartRightHand.transform.position;

            default:return transform.position;
        }
    }

    /// <summary>
    /// Uses the same lookup and head-based fallback as getBonePosition but returns the world
    /// rotation.
    /// </summary>
    public Quaternion getBoneRotation(BodyBones aBone)
    {
        if(myBodyPartHead == null){return transform.rotation;}

        switch(aBone)
        {
            case BodyBones.HEAD: return myBodyPartHead.transform.rotation;
            case BodyBones.LEFT_FOOT: return myBodyPartLeftFoot.transform.rotation;
            case BodyBones.RIGHT_FOOT: return myBodyPartRightFoot.transform.rotation;
            case BodyBones.RIGHT_SHOULDER: return myBodyPartRightShoulder.transform.rotation;
            case BodyBones.LEFT_ARM: return myBodyPartLeftArm.transform.rotation;
            case BodyBones.RIGHT_HAND: return myBodyPartRightHand.transform.rotation;

            default:return transform.rotation;
        }
    }
}
