/*
 * Draws a coloured three-point line across a ramp at a given distance from the ramp's end. Init
 * relies on the LineRenderer added in Awake. It casts a ray straight down to find the ramp
 * surface, then casts left and right from just above that point to find the side edges, and places
 * the line's ends and centre slightly above the surface. It returns the raised centre point, or
 * the zero vector when no ground is hit.
 */
using UnityEngine;

public class LineMarker : MonoBehaviour {
    LineRenderer lineRenderer;
    float myLineWidth = 0.2f;

    void Awake() {
        lineRenderer = gameObject.AddComponent<LineRenderer>();
    }

    // Use this for initialization
    public Vector3 Init(Vector3 aEndOfRampPos, float aDistance, Color aColor) {
        lineRenderer.useWorldSpace = true;
        lineRenderer.startWidth = myLineWidth;
        lineRenderer.endWidth = myLineWidth;
        lineRenderer.positionCount = 3;
        lineRenderer.startColor = new Color(1.0f, 1.0f, 1f, 1f);
        lineRenderer.endColor = new Color(1.0f, 1.0f, 1f, 1f);
        lineRenderer.alignment = LineAlignment.TransformZ;

        // Each marker creates its own material so it can carry its own colour; OnDestroy destroys
        // it together with the marker.
        Material lColorMaterial = new Material(Shader.Find("Unlit/Color"));
        if (lColorMaterial == null) {
            Debug.LogError("Unit/Color Sahder NOT FOUND");
            return Vector3.zero;
        }

        lineRenderer.material = lColorMaterial;

        lineRenderer.material.SetColor("_Color", aColor); 

        // The probe point lies aDistance units along world +z from aEndOfRampPos; the downward ray
        // reaches at most 200 units.
        Vector3 lPosOnRampLine = aEndOfRampPos + new Vector3( 0f, 0f, aDistance);
         
        float lCheckAbove = 0.20f;  // just above ramp
        float lHalfWidth = 0.04f;

        Vector3 lRampHitPos = Vector3.zero;
        // using a Raycast to determine the generated line
        RaycastHit lHitInfo;
        if (Physics.Raycast(lPosOnRampLine, new Vector3( 0.0f, -1.0f, 0.0f ), out lHitInfo, 200.0f) ){
            // we hit the ramp 
            Vector3 lJudgeLineCenter = lHitInfo.point;
            lJudgeLineCenter.y += lCheckAbove;
            // If a side ray hits nothing within 200 units, that end stays 30 units from the
            // centre.
            Vector3 lLeftEdge = lJudgeLineCenter + new Vector3(-30f, 0f, 0f );
            Vector3 lRightEdge = lJudgeLineCenter + new Vector3(30f, 0f, 0f);

            if (Physics.Raycast(lJudgeLineCenter, new Vector3( -1f, 0f, 0f ), out lHitInfo, 200f )){
                lLeftEdge = lHitInfo.point;
            }else {
                Debug.Log("LineMarker: Left line edge could not be found");
            }
            if (Physics.Raycast(lJudgeLineCenter, new Vector3(1f, 0f, 0f), out lHitInfo, 200f)) {
                lRightEdge = lHitInfo.point;
            } else {
                Debug.Log("LineMarker: Left line edge could not be found");
            }
            
            lRampHitPos = lJudgeLineCenter;

            lineRenderer.SetPosition(0, lLeftEdge + new Vector3(0.0f, -lCheckAbove + lHalfWidth, 0.0f));
            lineRenderer.SetPosition(1, lJudgeLineCenter + new Vector3(0.0f, -lCheckAbove + lHalfWidth, 0.0f));
            lineRenderer.SetPosition(2, lRightEdge + new Vector3(0f, -lCheckAbove + lHalfWidth, 0.0f));
        }else {
            Debug.Log("LineMarker: No ground position could be found");     
        }

        return lRampHitPos;
    }

	void Start () {


    }

    void OnDestroy() {
        Destroy(lineRenderer.material);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
