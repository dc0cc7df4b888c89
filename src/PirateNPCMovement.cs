/*
 * Steers an NPC transform each frame by easing its rotation toward a direction and pushing it
 * forward by a thrust from a PID-style speed controller, which keeps the last speed error in
 * prevError between calls.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NPC Behaviour", menuName = "NPC/Behaviour/NPC Movement", order = 4)]
public class PirateNPCMovement : ScriptableObject {
    float prevError;

    public void movementUpdate(Transform mTrans, Vector3 direction, float rotSpeed, float setSpeed, float velocity) {
        // Quaternion.LookRotation needs a non-zero vector, so a zero direction leaves the
        // transform unchanged.
        if (direction == Vector3.zero) {
            return;
        }
        mTrans.transform.rotation = Quaternion.Slerp(mTrans.transform.rotation, Quaternion.LookRotation(direction), rotSpeed * Time.deltaTime);
        mTrans.transform.Translate(0, 0, Time.deltaTime * speedControl(velocity, setSpeed)); // set velocity 
    }

    float speedControl(float velocity, float setVel) {
        float Kp = setVel * .0001f;
        float error = setVel - velocity;
        // With setVel 1.5, velocity 0, prevError 0 and a 0.02 s frame, P is 0.000225, Ki 0.0015
        // and D 7.5, so the derivative term sets the first thrust.
        float P = 1.0f * Kp * error;
        float I = 1.0f * Time.deltaTime;
        float Ki = 0.05f * (error * I);
        float D = 0.1f * ((error - prevError) / I);
        float thrust = P + Ki + D;
        prevError = error;
        return thrust;
    }

    float pidControl(float velocity, float setVel) {
        float Kp = 60f;
        float error;
        float P = 0, I = 0;
        float V = 0, D = 0;
        float time = 1f * Time.deltaTime;

        error = setVel - velocity;
        P = Kp * 0.02f * error;            //proportional
        I = 0.05f * (error * time);        //integral
        D = 0.0033f * ((error - prevError) / time); //derivative
        float thrust;
        if (error < 0)
            thrust = setVel;
        else
            thrust = P + I + D + V;
        prevError = error;
        return thrust;
    }
}
