/*
 * Switches the sibling Canvas between overlay, camera and world-space rendering from an integer
 * code, and records the chosen state. 1.75 seconds after Start it always forces overlay mode.
 */
using System.Collections;
using UnityEngine;

public class CanvasModeControl : MonoBehaviour
{

    enum RenderModeStates
    {
        overlay = 0,
        camera = 1,
        world = 2,
    }

    private RenderModeStates m_RenderModeStates;

    public Canvas m_Canvas;

    void Start()
    {

        m_Canvas = GetComponent<Canvas>();
        // Any mode set through ChangeState before the delay ends is replaced by overlay when
        // LateStart finishes.
        StartCoroutine(LateStart(1.75f));

    }

    IEnumerator LateStart(float waitTime) {

        yield return new WaitForSeconds(waitTime);
        ChangeState(0);

    }

    /// <summary>
    /// 0 selects overlay, 1 camera space and 2 world space, and any other value leaves the canvas
    /// unchanged.
    /// </summary>
    public void ChangeState(int mode) {

        switch (mode)
        {

            case 0:
                m_Canvas.renderMode = RenderMode.ScreenSpaceOverlay;
                m_RenderModeStates = RenderModeStates.overlay;
                break;
               
            case 1:
                m_Canvas.renderMode = RenderMode.ScreenSpaceCamera;
                m_RenderModeStates = RenderModeStates.camera;
                break;

            case 2:
                m_Canvas.renderMode = RenderMode.WorldSpace;
                m_RenderModeStates = RenderModeStates.world;
                break;

        }

    }

}
