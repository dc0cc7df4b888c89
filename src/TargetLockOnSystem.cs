/*
 * Runs a Tab-toggled target lock over enemies registered in a static list. Start creates a HUD
 * marker under the canvas and selects the follow camera; each TargetUpdate call toggles the lock
 * on key release, picks a visible enemy through SearchForMatch, moves the marker to its screen
 * position, and counts down a two-second cooldown with Time.deltaTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetLockOnSystem : MonoBehaviour {
    [SerializeField] Camera swapCamera;
    /// <summary>
    /// Static, so all instances and the static helpers share one list; this class adds entries but
    /// never removes them.
    /// </summary>
    public static List<Enemy_Object> enemyObjects = new List<Enemy_Object>();
    [SerializeField] public GameObject targetHUD;
    [SerializeField] TTSpeechData speakData;
    [SerializeField] GameObject canvasObj;
    [SerializeField] gDataSystem gData;
    [SerializeField] Text headerTxt;
    CameraManager camManager;

    [HideInInspector] public Transform enemyTran;
    [HideInInspector] public bool preVisible;
    [HideInInspector] public bool disabled;
    [HideInInspector] public GameObject iGameObject;
    [HideInInspector] public bool swap;

    public int eIndex = 0;
    bool foundTarget;
    float reload;
    bool camSwitch;
    string preCam;
    static string camName;

    void Start() {
        camManager = FindObjectOfType<CameraManager>();
        targetHUD.SetActive(false);
        setupGUIElements(targetHUD);
        // setupGUIElements has to run first, since it creates the marker that this line hides
        // until a lock is made.
        iGameObject.SetActive(false);
        headerTxt.text = string.Empty;

        camManager.cExhibit("FollowCamera");
        swapCamera = camManager.currentCamera();
        reload = -1f;
        swap = false;
        eIndex = 0;
        foundTarget = false;
        preVisible = false;
        disabled = false;

        preCam = "FollowCamera";
        camName = preCam;
    }

    public void TargetUpdate() {
        string msg = string.Empty;

        if (enemyObjects.Count <= 0) {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Tab) && reload <= 0) {
            msg = GetKeyClick();

            // SearchForMatch is true when any enemy is in view; a lock starts only while the
            // marker is not already flagged visible.
            if (SearchForMatch() && !preVisible) {
                enemyTran = enemyObjects[eIndex].GObject.GetComponent<Transform>();
                disabled = false;
            } else {
                disabled = true;
            }
            reload = 2;
        }

        if (speakData.textInput == "t2s" && msg != string.Empty) {
            speakData.textInput = msg;
            msg = string.Empty; // reset said to name so it doesn't constantly say name
        }

        // The marker is drawn at enemyTran, then enemyTran is re-read from eIndex so later calls
        // keep following that list entry.
        if (foundTarget && !disabled && enemyTran != null) {
            DisplayRectal(enemyTran.position);
            enemyTran = enemyObjects[eIndex].GObject.GetComponent<Transform>();

            if (TargetIsVisible(eIndex) != preVisible) {
                preVisible = !preVisible;
                if (preVisible == true)
                    iGameObject.SetActive(true);
                else
                    iGameObject.SetActive(false);
            }
        }

        if (reload > 0) {
            reload -= Time.deltaTime;
            // Subtracting deltaTime seldom hits 0 exactly; a negative reload also ends the
            // cooldown because the key check accepts reload <= 0.
            if (reload == 0) {
                reload = -1;
            }
        }

        swapCamera = camManager.currentCamera();
        camName = swapCamera.name;

        if (preCam != camName) {
            if (camName == "FixedCamera") {
                preCam = camName;
            } else if (camName == "FollowCamera") {
                preCam = camName;
            }
        }
    }

    string GetKeyClick() {
        string msg;
        // swap alternates on each Tab release between locking (foundTarget true, marker shown) and
        // releasing (foundTarget false, marker hidden).
        if (swap == false) {
            foundTarget = true;
            swap = true;
            reload = 20f;
            iGameObject.SetActive(true);
            msg = "Target system locked on.";
            headerTxt.text = msg;            
        } else {
            foundTarget = false;
            swap = false;
            iGameObject.SetActive(false);
            msg = "Target system locked on.";
            headerTxt.text = msg;            
        }
        return msg;
    }

    void DisplayRectal(Vector3 targetLocation) {
        RectTransform iRect = iGameObject.GetComponent<RectTransform>();
        Vector2 vec2 = RectTransformUtility.WorldToScreenPoint(swapCamera, targetLocation);
        iRect.position = vec2;
    }

    bool SearchForMatch() {
        bool disabled = false;
        // The loop does not stop at the first hit: with enemies 0 and 2 both in view, eIndex ends
        // at 2.
        for (int idx = 0; idx < enemyObjects.Count; idx++) {
            bool found = TargetIsVisible(idx);
            if (found) {
                eIndex = idx;
                disabled = true;
            }
        }
        return disabled;
    }

    bool TargetIsVisible(int idx) {
        if (enemyObjects.Count <= 0) {
            return false;
        }
        if (enemyObjects[idx].GObject == null)
            return false;
        Vector3 screenPos = swapCamera.WorldToViewportPoint(enemyObjects[idx].GObject.transform.position);
        // Viewport x and y run 0 to 1 across the view and z is depth, so points on the edge and
        // points behind the camera count as hidden.
        bool isVisible = (screenPos.x > 0 && screenPos.x < 1 && screenPos.y > 0 && screenPos.y < 1 && screenPos.z > 0);
        return isVisible;
    }

    void setupGUIElements(GameObject gObject) {
        Vector3 pos = Vector3.zero;
        // worldPositionStays false makes the copied marker take the canvas's local layout instead
        // of keeping its world position.
        iGameObject = Instantiate(gObject, pos, Quaternion.identity);
        iGameObject.transform.SetParent(canvasObj.GetComponent<RectTransform>(), false);
        iGameObject.SetActive(true);
    }

    public static Enemy_Object GetEnemyObject(int idx) {
        if (enemyObjects.Count <= idx) {
            return null;
        }
        return enemyObjects[idx];

    }

    public static void EnemyRegister(GameObject gameobject, Transform goTrans, string name, Vector3 scale) {
        enemyObjects.Add(new Enemy_Object() { GObject = gameobject, GOTrans = goTrans, GOname = name, GOscale = scale });
    }
}

/// <summary>
/// Plain record for one registered enemy, holding its GameObject, transform, name and scale as
/// passed to EnemyRegister.
/// </summary>
public class Enemy_Object {
    public GameObject GObject { get; set; }
    public Transform GOTrans { get; set; }
    public string GOname { get; set; }
    public Vector3 GOscale { get; set; }
}
