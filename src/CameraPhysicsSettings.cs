/*
 * Tunes the CameraPhysics and Camera on the same object from the speed of the object tagged
 * "Player". Start caches the orbit's height, side offset, damping and the camera's field of view
 * as baselines. Update, by three switches, widens the view with speed, shakes the camera above a
 * speed and picks a yaw damping by speed band.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraPhysicsSettings : MonoBehaviour
{
    CameraPhysics Orbit;
    GameObject Car;
    Camera Kamera;
    public float DistanceLimit;
    public float Mph;
    float Distance;
    float FieldOfView;
    float RotationCM;
    float RotationCMR;
    float RotationYAR;
    float RotationYER = -0.02f;
    float RotationYA = 1.58f;
    float RotationYE = 1.62f;
    float TargetHeight;
    float TargetRight;
    float RotationDampening;
    public bool ShakeBool;
    public bool DistanceBool;
    public bool RotationBool;
    float MphSpeed;
    
    public virtual void Start ()
    {
        Car = GameObject.FindGameObjectWithTag("Player");
        Orbit = this.gameObject.GetComponent<CameraPhysics>();
        RotationDampening = Orbit.rotationDampening;
        TargetHeight = Orbit.targetHeight;
        TargetRight = Orbit.targetRight;
        Distance = Orbit.distance;
        Kamera = this.gameObject.GetComponent<Camera>();
        FieldOfView = this.gameObject.GetComponent<Camera>().fieldOfView;
    }
    
    public virtual void Update ()
    {
        // Two speed scales: Mph is speed × 6 for the view widening, MphSpeed is speed × 2.6 for
        // the shake and damping thresholds.
        Mph = Car.GetComponent<Rigidbody>().velocity.magnitude * 6;
        MphSpeed = Car.GetComponent<Rigidbody>().velocity.magnitude * 2.6f;
        RotationCM = UnityEngine.Random.Range(RotationYA, RotationYE);
        RotationCMR = UnityEngine.Random.Range(RotationYAR, RotationYER);
        if(DistanceBool) {
            // At 20 m/s Mph is 120, adding 4 degrees; the result is capped at 60.
            Kamera.gameObject.GetComponent<Camera>().fieldOfView = FieldOfView + Mph / 30;
            if(Kamera.gameObject.GetComponent<Camera>().fieldOfView > 60) {
                Kamera.gameObject.GetComponent<Camera>().fieldOfView = 60;
            }
        }
        if(ShakeBool) {
            if(MphSpeed > 60) {
                Oynat();
            }
            else {
                // Below 60 the cached offsets are restored; above it Oynat replaces them outright
                // with fresh random values every frame.
                Orbit.targetHeight = TargetHeight;
                Orbit.targetRight = TargetRight;
            }
        }
        if(RotationBool) {
            RotationDamping();
        }
    }
    
    public virtual void Oynat ()
    {
        Orbit.targetHeight = RotationCM;
        Orbit.targetRight = RotationCMR;
    }
    
    /// <summary>
    /// Speeds of exactly 30 or 63 match no band and fall through to the cached damping.
    /// </summary>
    public virtual void RotationDamping ()
    {
        if(MphSpeed < 30) {
            Orbit.rotationDampening = 2.5f;
        }
        else if(MphSpeed > 30 && MphSpeed < 63) {
            Orbit.rotationDampening = 3f;
        }
        else if(MphSpeed > 63) {
            Orbit.rotationDampening = 3.9f;
        }
        else {
            Orbit.rotationDampening = RotationDampening;
        }
    }
}
