// Stand-in for a hill scene (build index 3 + hill index): the markers TrackData.FindData looks up and the tagged ramp
// and landing colliders, laid out at real scale from the hill's K distance. The jumper travels along +Z; the take-off
// edge (EndRamp) is at the origin. The landing hill is pitched so that a flight from the edge at the game's base
// inrun speed (100 km/h) meets it at the K point, where the game measures K along Z; a flat outrun follows it.
using UnityEngine;

public static partial class Scenes
{
    const float InrunAngle = 35f;

    public static void Hill(Track aHill)
    {
        float k = aHill.trackKDistance;
        float inrun = 0.8f * k;
        Vector3 down = Quaternion.Euler(InrunAngle, 0f, 0f) * Vector3.forward;
        Vector3 landingTop = new Vector3(0f, -3f, 0f);
        // the game adds 1.5 m to the landing point's Z; the take-off adds 0.5 m/s upwards
        float kZ = k - 1.5f, flightTime = kZ / (100f / 3.6f);
        float landingAngle = Mathf.Atan2(-0.5f * Physics.gravity.y * flightTime * flightTime - 0.5f * flightTime + landingTop.y, kZ) * Mathf.Rad2Deg;
        Vector3 landingDown = Quaternion.Euler(landingAngle, 0f, 0f) * Vector3.forward;
        Vector3 kPoint = landingTop + landingDown * (kZ / landingDown.z);
        float landingLength = 1.5f * k / landingDown.z;

        Marker("StartPos", "Untagged", -down * inrun + Vector3.up * 0.05f);
        Marker("EndRamp", "Untagged", Vector3.zero);
        Marker("Kpoint", "Kpoint", kPoint);
        Marker("PodiumSpawn", "Untagged", kPoint + new Vector3(30f, 0f, 60f));
        Marker("IntroCam", "IntroCam", new Vector3(-40f, 20f, -20f));
        Marker("ReplayCam1", "ReplayCam", new Vector3(-25f, 5f, 0.5f * k));
        Marker("ReplayCam2", "ReplayCam", new Vector3(25f, 5f, k));
        Marker("Spectator", "Spectator", new Vector3(-8f, -1f, 10f));
        Marker("Video", "Video", new Vector3(20f, 0f, 1.2f * k)).AddComponent<UnityEngine.Video.VideoPlayer>();

        // the inrun from above the start to the take-off edge, the landing hill from below the edge to past the K point,
        // and the outrun
        Slope("Ramp", "RampCollideMesh", Vector3.zero, -down, inrun + 5f, InrunAngle);
        Slope("Landing", "LandingCollideMesh", landingTop, landingDown, landingLength, landingAngle);
        Slope("Outrun", "LandingCollideMesh", landingTop + landingDown * landingLength, Vector3.forward, 3000f, 0f);
    }

    static GameObject Marker(string aName, string aTag, Vector3 aPosition)
    {
        GameObject go = new GameObject(aName);
        go.tag = aTag;
        go.transform.position = aPosition;
        return go;
    }

    /// <summary>A box collider pitched by aAngle, its top face running aLength from aFrom in direction aAlong.</summary>
    static void Slope(string aName, string aTag, Vector3 aFrom, Vector3 aAlong, float aLength, float aAngle)
    {
        Quaternion pitch = Quaternion.Euler(aAngle, 0f, 0f);
        GameObject go = Marker(aName, aTag, aFrom + aAlong * (aLength * 0.5f) - pitch * Vector3.up);
        go.transform.rotation = pitch;
        go.AddComponent<BoxCollider>().size = new Vector3(20f, 2f, aLength);
    }
}
