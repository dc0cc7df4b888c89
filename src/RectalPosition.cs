/*
 * Places recImage each frame from the viewport position of this object as seen through swapCam.
 * The camera is taken from cameras by idx, and swapCam is only reassigned when idx differs from
 * prevIdx.
 */
using UnityEngine;

public class RectalPosition : MonoBehaviour {

    public Transform target;
    public Camera[] cameras;
    public GameObject recImage;
    public RectTransform CanvasRect;
    [HideInInspector]
    public Camera swapCam;
    [HideInInspector]
    public int camIdx;

    private int prevIdx;
    private int idx;

    // Use this for initialization
    void Start () {

        //Set the default value
        idx = 0;
        //Select indexed Default Camera
        swapCam = cameras[idx];
        camIdx = idx;
        // target is replaced with this object's own transform, so any inspector value is ignored.
        target = transform;

        //Find the canvas the marker is placed in, whose size scales the viewport values
        CanvasRect = recImage.transform.parent.GetComponent<RectTransform>();

	}
	
	// Update is called once per frame
	void Update () {

        //Change displayed camera if controller switched
        idx = camIdx;
        if (idx != prevIdx)
        {
            swapCam = cameras[idx];
            prevIdx = idx;
        }
                

        // Viewport coordinates run from 0 to 1 across the view, and the Vector2 drops the depth.
        Vector2 screenPos = swapCam.WorldToViewportPoint(target.position);
        // Scaled across the canvas from its pivot, then 187.33 added to y: with the pivot in the middle
        // a viewport point of (0.5, 0.5) becomes the local position (0, 187.33).
        Vector3 newPos = new Vector2(CanvasRect.rect.x + screenPos.x * CanvasRect.rect.width, CanvasRect.rect.y + screenPos.y * CanvasRect.rect.height + 187.33f);

        recImage.transform.localPosition = newPos;

    }
}
