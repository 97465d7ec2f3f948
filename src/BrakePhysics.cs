/*
 * Adjusts one wheel collider's sideways grip each frame so the car can slide under handbrake,
 * drift or lasting slip. Start records the collider's sideways stiffness and asymptote as a
 * baseline. Update picks a single grip mode in a fixed priority order, or otherwise eases both
 * values back to that baseline. It then refreshes the auto handbrake flag from measured slip and
 * reads the Space and G keys, so a change made in one frame shapes grip only from the next.
 */
using System;
using UnityEngine;

[Serializable]
public class BrakePhysics : MonoBehaviour
{
    public WheelCollider Collider;
    [HideInInspector]
    public bool HandBraker;
    /// <summary>
    /// Set by AutoHandBraker after lasting slip; honoured only while AutoHandBrakeBool is on.
    /// </summary>
    bool AutoHandBrake;
    float Mph;
    public GameObject Car;
    public bool HandBrakeBool;
    public bool AutoHandBrakeBool;
    public bool DriftBool;
    public bool StartSideBool;
    float SidewaysFrictionStiffness;
    float SidewaysFrictionAsymptoteValue;
    float Zaman;
    
    public virtual void Start ()
    {
        // Baseline that the recovery branch climbs back to and never exceeds.
        SidewaysFrictionStiffness = Collider.sidewaysFriction.stiffness;
        SidewaysFrictionAsymptoteValue = Collider.sidewaysFriction.asymptoteValue;
    }
    
    public virtual void Update ()
    {
        // Speed in metres per second times 2.6, compared with 30 by the start-side branch.
        Mph = Car.GetComponent<Rigidbody>().velocity.magnitude * 2.6f;
        if(AutoHandBrake && AutoHandBrakeBool && ! DriftBool) {
            // WheelFrictionCurve is a struct, so each change is made on a copy that must be
            // assigned back to reach the collider.
            WheelFrictionCurve b = Collider.sidewaysFriction;
            b.stiffness = 2;
            Collider.sidewaysFriction = b;
            WheelFrictionCurve d = Collider.sidewaysFriction;
            d.asymptoteValue = 0.2f;
            Collider.sidewaysFriction = d;
        }
        else if(HandBraker && HandBrakeBool && ! DriftBool) {
            WheelFrictionCurve f = Collider.sidewaysFriction;
            f.stiffness = 1;
            Collider.sidewaysFriction = f;
            WheelFrictionCurve h = Collider.sidewaysFriction;
            h.asymptoteValue = 0.2f;
            Collider.sidewaysFriction = h;
        }
        else if(DriftBool) {
            WheelFrictionCurve j = Collider.sidewaysFriction;
            j.asymptoteValue = 1;
            Collider.sidewaysFriction = j;
            WheelFrictionCurve l = Collider.sidewaysFriction;
            l.stiffness = 0.1f;
            Collider.sidewaysFriction = l;
        }
        else if(StartSideBool && ! HandBraker && Mph < 30) {
            WheelFrictionCurve n = Collider.sidewaysFriction;
            n.stiffness = 1.5f;
            Collider.sidewaysFriction = n;
        }
        else {
            // Recovery climbs 3 units per second: with stiffness left at 0.1 by a drift and a
            // baseline of 1, full grip returns in about 0.3 s. A higher value, such as the auto
            // handbrake's 2, is cut to the baseline on the first recovery frame.
            WheelFrictionCurve p = Collider.sidewaysFriction;
            p.stiffness += Time.deltaTime * 3;
            Collider.sidewaysFriction = p;
            if(Collider.sidewaysFriction.stiffness > SidewaysFrictionStiffness) {
                WheelFrictionCurve r = Collider.sidewaysFriction;
                r.stiffness = SidewaysFrictionStiffness;
                Collider.sidewaysFriction = r;
            }
            WheelFrictionCurve t = Collider.sidewaysFriction;
            t.asymptoteValue += Time.deltaTime * 3;
            Collider.sidewaysFriction = t;
            if(Collider.sidewaysFriction.asymptoteValue > SidewaysFrictionAsymptoteValue) {
                WheelFrictionCurve v = Collider.sidewaysFriction;
                v.asymptoteValue = SidewaysFrictionAsymptoteValue;
                Collider.sidewaysFriction = v;
            }
        }
        AutoHandBraker();
        TrueFalseHandBrake();
        TrueFalseDrift();
    }
    
    public virtual void TrueFalseHandBrake ()
    {
        // Holding Space only sets the flag and only a release clears it, so a flag set by
        // HandBrakerTrue stays on until HandBrakerFalse or a Space release.
        if(Input.GetKey(KeyCode.Space)) {
            HandBraker = true;
        }
        if(Input.GetKeyUp(KeyCode.Space)) {
            HandBraker = false;
        }
    }
    
    public virtual void TrueFalseDrift ()
    {
        if(Input.GetKeyDown(KeyCode.G)) {
            DriftBool = !DriftBool;
        }
    }
    
    public virtual void AutoHandBraker ()
    {
        WheelHit Hit = new WheelHit();
        Collider.GetGroundHit(out Hit);
        // Slip must stay above 0.06 without a break: Zaman gains 3 per second and passes 10 after
        // about 3.3 s, engaging the auto handbrake; one calmer frame resets both.
        if(Mathf.Abs(Hit.sidewaysSlip) > 0.06f) {
            Zaman += Time.deltaTime * 3;
            if(Zaman > 10) {
                Zaman = 10;
                AutoHandBrake = true;
            }
        }
        else {
            Zaman = 0;
            AutoHandBrake = false;
        }
    }
    
    public virtual void HandBrakerTrue ()
    {
        HandBraker = true;
    }
    
    public virtual void HandBrakerFalse ()
    {
        HandBraker = false;
    }
}
