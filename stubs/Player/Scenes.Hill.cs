// Stand-in for a hill scene (build index 3 + hill index): the markers TrackData.FindData looks up and the tagged ramp
// and landing colliders, laid out at real scale from the hill's K distance. The jumper travels along +Z; the take-off
// edge (EndRamp) is at the origin.
using UnityEngine;

public static partial class Scenes
{
    const float InrunAngle = 35f;
    const float LandingAngle = 35f;

    public static void Hill(Track aHill)
    {
        float k = aHill.trackKDistance;
        float inrun = 0.8f * k;
        Vector3 down = Quaternion.Euler(InrunAngle, 0f, 0f) * Vector3.forward;
        Vector3 landingDown = Quaternion.Euler(LandingAngle, 0f, 0f) * Vector3.forward;
        Vector3 landingTop = new Vector3(0f, -3f, 0f);
        Vector3 kPoint = landingTop + landingDown * k;

        Marker("StartPos", "Untagged", -down * inrun);
        Marker("EndRamp", "Untagged", Vector3.zero);
        Marker("Kpoint", "Kpoint", kPoint);
        Marker("PodiumSpawn", "Untagged", kPoint + new Vector3(30f, 0f, 60f));
        Marker("IntroCam", "IntroCam", new Vector3(-40f, 20f, -20f));
        Marker("ReplayCam1", "ReplayCam", new Vector3(-25f, 5f, 0.5f * k));
        Marker("ReplayCam2", "ReplayCam", new Vector3(25f, 5f, k));
        Marker("Spectator", "Spectator", new Vector3(-8f, -1f, 10f));
        Marker("Video", "Video", new Vector3(20f, 0f, 1.2f * k)).AddComponent<UnityEngine.Video.VideoPlayer>();

        // the inrun from the start to the take-off edge, and the landing hill from below the edge to past the K point
        Slope("Ramp", "RampCollideMesh", Vector3.zero, -down, inrun, InrunAngle);
        Slope("Landing", "LandingCollideMesh", landingTop, landingDown, 1.5f * k, LandingAngle);
    }

    static GameObject Marker(string aName, string aTag, Vector3 aPosition)
    {
        GameObject go = new GameObject(aName);
        go.tag = aTag;
        go.transform.position = aPosition;
        return go;
    }

    /// <summary>A box collider of aLength along the slope from aFrom in direction aAlong, pitched by aAngle.</summary>
    static void Slope(string aName, string aTag, Vector3 aFrom, Vector3 aAlong, float aLength, float aAngle)
    {
        GameObject go = Marker(aName, aTag, aFrom + aAlong * (aLength * 0.5f));
        go.transform.rotation = Quaternion.Euler(aAngle, 0f, 0f);
        go.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, aLength);
    }
}
