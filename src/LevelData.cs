/*
 * Holds a track name set on the object and returns it.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {
    public string myTrackName;

    public string GetTrackName (){
        return myTrackName;
    }
}
