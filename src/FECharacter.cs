/*
 * Loads a ski jumper model for a front-end screen and keeps it standing on the ground at a fixed
 * screen spot. Start spawns it 72% across and 23.2% up the screen, 3.95 units from the camera.
 * Each Update casts a ray down from 5 units above that point and sets the model 0.12 below the
 * hit.
 */
using UnityEngine;

public class FECharacter : MonoBehaviour {
    private GameObject myFESkiJumper;
    private static FECharacter s_instance;
    public GameObject myCharacterAreaRectangle;

    private float xOffset = 0.72f;
    private float yOffset = 0.232f;
    private float zOffset = 3.95f;

    // Use this for initialization
    void Awake()
    {
        s_instance = this;
    }

    void OnDestroy()
    {
        s_instance = null;

    }
    void Start () {
        myFESkiJumper = SkiJumperData.Instance().LoadSkiJumper(1);
        Vector3 pos = new Vector3(Screen.width * xOffset, Screen.height * yOffset, zOffset);
        Vector3 spawnPos = Camera.main.ScreenToWorldPoint(pos);
        myFESkiJumper.transform.position = spawnPos;
    }
    /// <summary>
    /// Returns null when no instance is alive.
    /// </summary>
    public static GameObject GetFeCharacter()
    {
        if (s_instance)
        {
            return s_instance.myFESkiJumper;
        }
        return null;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 pos = new Vector3(Screen.width * xOffset, Screen.height * yOffset, zOffset);
        Vector3 spawnPos = Camera.main.ScreenToWorldPoint(pos);
        RaycastHit hit;
        Vector3 startPos = new Vector3(spawnPos.x, spawnPos.y + 5.0f, spawnPos.z);
        // The model moves only when the ray hits within 200 units; otherwise it keeps its last
        // position.
        if (Physics.Raycast(startPos, new Vector3(0,-1,0), out hit, 200.0f))
        {
            spawnPos.y = hit.point.y -0.12f;
            myFESkiJumper.transform.position = spawnPos;
        }
    }
}
