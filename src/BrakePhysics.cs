using System;
using UnityEngine;

/// <summary>
/// Per-wheel sideways friction. The branches run in priority order: auto hand brake, hand brake,
/// drift, low-speed grip, then recovery.
/// </summary>
[Serializable]
public class BrakePhysics : MonoBehaviour
{
    public WheelCollider Collider;
    [HideInInspector]
    public bool HandBraker;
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
    public BrakePhysics() : 
            base()
    {
    }
    
    public virtual void Start ()
    {
        // The Inspector friction is read once and becomes the ceiling that recovery climbs back
        // to.
        SidewaysFrictionStiffness = Collider.sidewaysFriction.stiffness;
        SidewaysFrictionAsymptoteValue = Collider.sidewaysFriction.asymptoteValue;
    }
    
    public virtual void Update ()
    {
        // Same 2.6 scale as the camera's MphSpeed.
        Mph = Car.GetComponent<Rigidbody>().velocity.magnitude * 2.6f;
        if(AutoHandBrake && AutoHandBrakeBool && ! DriftBool) {
            int a = 2;
            // WheelFrictionCurve is a struct: copy it, change it and assign it back, or the
            // collider keeps the old curve.
            WheelFrictionCurve b = Collider.sidewaysFriction;
            float mottaa = b.stiffness = a;
            WheelFrictionCurve motlic = Collider.sidewaysFriction = b;
            float c = 0.2f;
            WheelFrictionCurve d = Collider.sidewaysFriction;
            float motdd = d.asymptoteValue = c;
            WheelFrictionCurve motdb = Collider.sidewaysFriction = d;
        }
        else if(HandBraker && HandBrakeBool && ! DriftBool) {
            int e = 1;
            WheelFrictionCurve f = Collider.sidewaysFriction;
            float motff = f.stiffness = e;
            WheelFrictionCurve motec = Collider.sidewaysFriction = f;
            float g = 0.2f;
            WheelFrictionCurve h = Collider.sidewaysFriction;
            float mothh = h.asymptoteValue = g;
            WheelFrictionCurve mothf = Collider.sidewaysFriction = h;
        }
        else if(DriftBool) {
            int i = 1;
            WheelFrictionCurve j = Collider.sidewaysFriction;
            float motjj = j.asymptoteValue = i;
            WheelFrictionCurve motjt = Collider.sidewaysFriction = j;
            float k = 0.1f;
            WheelFrictionCurve l = Collider.sidewaysFriction;
            float motll = l.stiffness = k;
            WheelFrictionCurve motlk = Collider.sidewaysFriction = l;
        }
        else if(StartSideBool && ! HandBraker && Mph < 30) {
            float m = 1.5f;
            WheelFrictionCurve n = Collider.sidewaysFriction;
            float motnn = n.stiffness = m;
            WheelFrictionCurve motnk = Collider.sidewaysFriction = n;
        }
        else {
            // Recovery raises both values by 3 per second up to the Start values, so stiffness
            // goes from 0.1 to 1 in 0.3 s. Anything above the baseline snaps straight down.
            float o = Collider.sidewaysFriction.stiffness + (Time.deltaTime * 3);
            WheelFrictionCurve p = Collider.sidewaysFriction;
            float motpp = p.stiffness = o;
            WheelFrictionCurve motpn = Collider.sidewaysFriction = p;
            if(Collider.sidewaysFriction.stiffness > SidewaysFrictionStiffness) {
                float q = SidewaysFrictionStiffness;
                WheelFrictionCurve r = Collider.sidewaysFriction;
                float motrr = r.stiffness = q;
                WheelFrictionCurve motrp = Collider.sidewaysFriction = r;
            }
            float s = Collider.sidewaysFriction.asymptoteValue + (Time.deltaTime * 3);
            WheelFrictionCurve t = Collider.sidewaysFriction;
            float mottt = t.asymptoteValue = s;
            WheelFrictionCurve mottr = Collider.sidewaysFriction = t;
            if(Collider.sidewaysFriction.asymptoteValue > SidewaysFrictionAsymptoteValue) {
                float u = SidewaysFrictionAsymptoteValue;
                WheelFrictionCurve v = Collider.sidewaysFriction;
                float motuu = v.asymptoteValue = u;
                WheelFrictionCurve motut = Collider.sidewaysFriction = v;
            }
        }
        // Inputs are read after friction is applied, so they take effect next frame.
        AutoHandBraker();
        TrueFalseHandBrake();
        TrueFalseDrift();
    }
    
    public virtual void TrueFalseHandBrake ()
    {
        // Held Space sets this every frame, but release clears it only on the GetKeyUp frame, so
        // button presses are not overridden otherwise.
        if(Input.GetKey(KeyCode.Space)) {
            HandBraker = true;
        }
        if(Input.GetKeyUp(KeyCode.Space)) {
            HandBraker = false;
        }
    }
    
    public virtual void TrueFalseDrift ()
    {
        // Each wheel toggles on its own.
        if(Input.GetKeyDown(KeyCode.G)) {
            DriftBool = !DriftBool;
        }
    }
    
    public virtual void AutoHandBraker ()
    {
        WheelHit Hit = new WheelHit();
        Collider.GetGroundHit(out Hit);
        // Slip over 0.06 must last: Zaman grows 3 per second and triggers past 10, about 3.3 s.
        // Any frame with less slip resets it.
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
