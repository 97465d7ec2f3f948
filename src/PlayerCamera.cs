/*
 * Orbit camera around an assigned target, turned by the mouse or swung toward the target's
 * heading. Update toggles mouse orbit with V and otherwise resets pitch to Yukseklik each frame.
 * LateUpdate then applies yaw, pitch and zoom and places the camera, doing nothing while target is
 * unset.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCamera : MonoBehaviour
{
    public Transform target;
    public float targetHeight;
    public float targetRight;
    public float distance;
    public float maxDistance;
    public float minDistance;
    public float rotationDampening;
    public float Yukseklik;
    public bool RotationCamera;
    public bool prevButtonRight;
    float xSpeed;
    float ySpeed;
    float yMinLimit;
    float yMaxLimit;
    float zoomRate;
    float x;
    float y;
    bool isColliding;
    float distmod;
    Transform myTransform;
    /// <summary>
    /// Saved public field values overwrite these defaults; the private speeds and the -10 to 80
    /// pitch limits keep theirs.
    /// </summary>
    public PlayerCamera()
    {
        targetHeight = 2f;
        distance = 6f;
        maxDistance = 20f;
        minDistance = 5f;
        rotationDampening = 3f;
        xSpeed = 250f;
        ySpeed = 120f;
        yMinLimit = -10f;
        yMaxLimit = 80f;
        zoomRate = 1f;
    }
    
    public virtual void Start ()
    {
        myTransform = this.transform;
        Vector3 angles = myTransform.eulerAngles;
        x = angles.y;
        y = Yukseklik;
        // Keeps physics from rotating the camera against the rotation set in LateUpdate.
        if(GetComponent<Rigidbody>()) {
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
    
    public virtual void Update ()
    {
        if(Input.GetKeyDown(KeyCode.V)) {
            RotationCamera = ! RotationCamera;
        }
        if(! RotationCamera) {
            y = Yukseklik;
        }
    }
    
    public virtual void LateUpdate ()
    {
        if(! target) {
            return;
        }
        if(RotationCamera) {
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
        }
        else if(prevButtonRight) {
            float mytarget = target.eulerAngles.y;
            float mycam = myTransform.eulerAngles.y;
            x = Mathf.LerpAngle(mycam, mytarget, rotationDampening * Time.deltaTime);
        }
        // Scrolling 0.1 at distance 6 gives 5.4, which the clamp raises to minDistance 5.
        distance -= (Input.GetAxis("Mouse ScrollWheel") * zoomRate) * Mathf.Abs(distance);
        distance = Mathf.Clamp(distance, minDistance, maxDistance);
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        Quaternion rotation = Quaternion.Euler(y, x, 0f);
        // Places the camera distance back along its view, targetHeight up and targetRight to the
        // right of the target.
        Vector3 position = new Vector3(0f, - targetHeight, 0f) - (rotation * Vector3.right * targetRight);
        LayerMask layerMask = 1 << 8;
        layerMask = ~ layerMask;
        Vector3 myPosition = target.position - ((rotation * Vector3.forward * (distance - distmod)) + position);
        Vector3 myfinishPosition = target.position - ((rotation * Vector3.forward * 0.1f) + position);
        myTransform.rotation = rotation;
        myTransform.position = myPosition;
    }
    
    /// <summary>
    /// 420 wraps once to 60 and passes; -20 is clamped up to -10.
    /// </summary>
    public static float ClampAngle (float angle, float min, float max)
    {
        if(angle < - 360f) {
            angle += 360f;
        }
        if(angle > 360f) {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
