/*
 * On-screen handbrake and drift controls for all four wheels: Start finds each wheel's
 * BrakePhysics by tag, and the button methods set or flip the same flag on every wheel.
 */
using System;
using UnityEngine;

[Serializable]
public class MobilHandBrake : MonoBehaviour
{
    BrakePhysics WheelFL;
    BrakePhysics WheelFR;
    BrakePhysics WheelRL;
    BrakePhysics WheelRR;
    public void  Start ()
    {
        WheelFL = GameObject.FindGameObjectWithTag("WheelFL").GetComponent<BrakePhysics>();
        WheelFR = GameObject.FindGameObjectWithTag("WheelFR").GetComponent<BrakePhysics>();
        WheelRL = GameObject.FindGameObjectWithTag("WheelRL").GetComponent<BrakePhysics>();
        WheelRR = GameObject.FindGameObjectWithTag("WheelRR").GetComponent<BrakePhysics>();
    }
    
    public void  Update ()
    {
    }
    
    public void  HandBrakeTrue ()
    {
        WheelFL.HandBraker = true;
        WheelFR.HandBraker = true;
        WheelRL.HandBraker = true;
        WheelRR.HandBraker = true;
    }
    
    public void  HandBrakeFalse ()
    {
        WheelFL.HandBraker = false;
        WheelFR.HandBraker = false;
        WheelRL.HandBraker = false;
        WheelRR.HandBraker = false;
    }
    
    /// <summary>
    /// Each wheel's drift flag is flipped on its own, so the wheels agree only if they started
    /// alike; the G key flips them the same way.
    /// </summary>
    public void  DriftAktif ()
    {
        WheelFL.DriftBool = !WheelFL.DriftBool;
        WheelFR.DriftBool = !WheelFR.DriftBool;
        WheelRL.DriftBool = !WheelRL.DriftBool;
        WheelRR.DriftBool = !WheelRR.DriftBool;
    }
}
