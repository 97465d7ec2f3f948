/*
 * Orbit camera that follows the object tagged "Target", steered by the mouse or swung toward the
 * target's heading. Update toggles mouse orbit with V and otherwise holds pitch at Yukseklik.
 * LateUpdate, run after objects have moved, applies yaw, pitch and scroll zoom and places the
 * camera behind the target.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraPhysics : MonoBehaviour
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
    /// Saved values of the public fields replace these defaults; the private speeds and limits keep
    /// them.
    /// </summary>
    public CameraPhysics()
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
        target = GameObject.FindGameObjectWithTag("Target").transform;
        myTransform = this.transform;
        Vector3 angles = myTransform.eulerAngles;
        x = angles.y;
        y = Yukseklik;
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
        // Zoom is proportional to distance: a scroll of 0.1 at distance 10 gives 9, then the clamp
        // keeps it within 5 to 20.
        distance -= (Input.GetAxis("Mouse ScrollWheel") * zoomRate) * Mathf.Abs(distance);
        distance = Mathf.Clamp(distance, minDistance, maxDistance);
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        Quaternion rotation = Quaternion.Euler(y, x, 0f);
        // With the next steps the camera sits distance back along its view, targetHeight above the
        // target and targetRight to its right.
        Vector3 position = new Vector3(0f, - targetHeight, 0f) - (rotation * Vector3.right * targetRight);
        LayerMask layerMask = 1 << 8;
        layerMask = ~ layerMask;
        Vector3 myPosition = target.position - ((rotation * Vector3.forward * (distance - distmod)) + position);
        Vector3 myfinishPosition = target.position - ((rotation * Vector3.forward * 0.1f) + position);
        myTransform.rotation = rotation;
        myTransform.position = myPosition;
    }
    
    /// <summary>
    /// Wraps at most once, so 370 becomes 10 and -400 becomes -40 before the clamp, which with
    /// limits -10 to 80 gives 10 and -10.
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
