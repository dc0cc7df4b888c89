/*
 * Drives a missile toward the enemy transform chosen by the player ship's lock-on system, and
 * writes its state and pose into a shared data object each frame. Awake finds the player ship, the
 * sound manager and the explosion effect. Update waits for the target to come within
 * data.depthOfField, which starts a fifteen-second timeout, and then steers with seek and move
 * each frame. Coming within data.minDistance, or the timeout running out, calls DestroySelf, which
 * removes the radar entry, plays the explosion and its sound, writes slots 176 and 165, and
 * destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomingMissile : MonoBehaviour
{
    #region Flow & Physics : Phys
    [SerializeField, Space] private HommingMissileData data;
    [SerializeField] private gStringMemory gMemory;
    [SerializeField] private SteeringSeek seek;
    [SerializeField] private SteeringMovement move;

    [SerializeField] private GameObject playerShip;
    [SerializeField] private Explosion explode;
    [SerializeField] private SoundManager sound;

    private bool hasTarget;
    /// <summary>
    /// Every seek result is added here and the sum is never reset, so earlier corrections keep
    /// acting on movement.
    /// </summary>
    private Vector3 steering;

    private Transform swapTarget;
    private TargetLockOnSystem targetLocked;
    private float distance;
    private float speed;
    /// <summary>
    /// Target position from the previous Speed call, starting at the zero vector.
    /// </summary>
    private Vector3 prevVector;

    [Header("Homming Missile - Parameters"), Tooltip("Turn speed for seek behaviour"), Range(0.1f, 1000)] public float turnSpeed = 20f;
    public float acceleration = 20f;

    #endregion Runtime Variables

    #region Initialisation
    private void Awake()
    {
        // The ship is found by object name, and its current lock-on target becomes the first
        // target. If that target is null, Update does nothing.
        playerShip = GameObject.Find("G5PlayerShip");
        targetLocked = playerShip.GetComponent<TargetLockOnSystem>();
        sound = FindObjectOfType<SoundManager>();
        hasTarget = false;

        swapTarget = targetLocked.enemyTran;
        enabled = true;
        explode = FindObjectOfType<Explosion>();
    }

    #endregion



    private void Update()
    {
        if (swapTarget == null)
            return;

        distance = Vector3.Distance(swapTarget.position, this.transform.position);

        if (hasTarget == false)
        {
            // Before lock-on, the target is read again from the lock-on system each frame until it
            // comes within range.
            FindTarget(distance);
            data.state = "search";
        }
        else if (hasTarget == true)
        {
            swapTarget = targetLocked.enemyTran;
            SeekTarget();
            data.state = "seek";

            // prevString makes this write to slot 165 happen once per missile instead of every
            // frame.
            if (prevString != "missile")
            {
                gMemory.iGlobalStringSet("missile", 165);
                prevString = "missile";
            }
        }
        if (distance < data.minDistance)
        {
            DestroySelf(swapTarget);
            data.state = "destroyed";
        }

        // Steering
        speed = MatchEvadeSpeed(this.swapTarget.position);
        data.setSpeed = speed;

        GetTransform();
    }

    private IEnumerator TimeOut()
    {
        yield return new WaitForSeconds(15);
        DestroySelf(this.transform);
        hasTarget = false;
    }

    private void FindTarget(float distance)
    {
        if (distance < data.depthOfField)
        {
            hasTarget = true;
            StartCoroutine(TimeOut());
        }
        swapTarget = targetLocked.enemyTran;
    }

    private void SeekTarget()
    {
        steering += seek.doSeek(swapTarget.position, transform.position, turnSpeed);
        move.steeringMove(transform, steering, data.setSpeed);
    }

    private void DestroySelf(Transform explodeTran)
    {
        Radar.RemoveRadarObject(gameObject);
        explode.Explode("ExplodeLaser", explodeTran.position);
        sound.aPlay("Bomb25");
        // The explosion sound uses the second entries of weaponSf and weaponSV, 0.81 each.
        sound.aFrequencySet("Bomb25", weaponSf[1]);
        sound.aVolumeSet("Bomb25", weaponSV[1]);
        gMemory.iGlobalStringSet("PirateShipA", 176);
        gMemory.iGlobalStringSet(string.Empty, 165);
        Destroy(gameObject);
    }

    private void GetTransform()
    {
        data.locationV = this.transform.position;
        data.rotationV = this.transform.localEulerAngles;
        data.scaleV = this.transform.localScale;
    }

    // MATCH SPEED of target
    private float MatchEvadeSpeed(Vector3 targetV)
    {
        // Speed first rises by twice the acceleration, then takes one more step toward the
        // target's measured speed, with a clamp each time. Example: acceleration 20 and speed 100
        // give 140, then 100 again for a slower target or 180 for a faster one.
        speed = speed + acceleration * 2;
        speed = Mathf.Clamp(speed, data.minSpeed, data.maxSpeed);

        float speedT = Speed(targetV);

        if (speedT < speed)
        {
            speed = speed - acceleration * 2;
            speed = Mathf.Clamp(speed, data.minSpeed, data.maxSpeed);
        }
        else if (speedT > speed)
        {
            speed = speed + acceleration * 2;
            speed = Mathf.Clamp(speed, data.minSpeed, data.maxSpeed);
        }

        return speed;
    }

    private float Speed(Vector3 velocity)
    {
        float velocCur = 1;
        if (prevVector != velocity)
        {
            // Target speed is the distance moved since the last call divided by this frame's time.
            // An unchanged position returns 1.
            velocCur = (velocity - prevVector).magnitude / Time.deltaTime;
            prevVector = velocity;
        }
        return velocCur;
    }

    #region Sound

    private float[] weaponSf = { 1, .81f, .81f };
    private float[] weaponSV = { .66f, .81f, .81f };

    #endregion Sound

    #region Strings

    private string prevString = string.Empty;

    #endregion
}
