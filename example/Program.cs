// The host's part, which Unity plays in the game: it builds in code what the scene and prefab
// files would hold, reads typed commands, runs frames and prints the state.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Each name here is used both as a wheel object's name and as its tag. The slip command and
    /// PrintState find the wheels by tag, so the names must stay matched to Build.
    /// </summary>
    static readonly string[] WheelTags = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };

    public static void Main()
    {
        Boot();
        // The loop ends when Quit has set quitRequested, which is checked before each read, or
        // when input runs out and ReadLine gives null.
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;) {
            Command(line);
        }
    }

    /// <summary>Registers the loading screen asset and boots at the level menu.</summary>
    public static void Boot()
    {
        // The loading screen object is registered as an asset before its components are added.
        // Because Register takes it out of the scene, AddComponent does not wake the components,
        // and the object gets no frame messages. The panel and the text both sit on this one
        // object.
        var asset = new GameObject("LoadingEkrani");
        Resources.Register("LoadingEkrani", asset);
        var screen = asset.AddComponent<LoadingEkrani>();
        screen.panel = asset.AddComponent<RawImage>();
        screen.yazi = asset.AddComponent<Text>();
        // Application.Boot clears input, time scale, audio pause and the quit flag, then calls
        // Build("Menu"). Build then runs again for each level loaded later.
        Application.Boot(Build, "Menu");
    }

    /// <summary>What each level's scene would hold.</summary>
    public static void Build(string level)
    {
        // The menu holds only a UI object with LoadedLevelJava. It has no Player-tagged car, so
        // speed, slip and turn report "cannot run" there.
        if (level == "Menu") {
            new GameObject("UI").AddComponent<LoadedLevelJava>();
            return;
        }
        var car = new GameObject("Car") { tag = "Player" };
        car.AddComponent<Rigidbody>();
        // Turn rotates this Target together with the car. In the Garage, PlayerCamera follows this
        // Target's transform.
        var target = new GameObject("Target") { tag = "Target" };
        foreach (var tag in WheelTags) {
            var wheel = new GameObject(tag) { tag = tag };
            var collider = wheel.AddComponent<WheelCollider>();
            // A stiffness of 1 and an asymptote of 0.75 are the friction values the tests expect
            // in plain driving, as in AssertWheels(1, 0.75).
            collider.sidewaysFriction = new WheelFrictionCurve { stiffness = 1f, asymptoteValue = 0.75f };
            var brake = wheel.AddComponent<BrakePhysics>();
            brake.Collider = collider;
            brake.Car = car;
            brake.HandBrakeBool = brake.AutoHandBrakeBool = brake.StartSideBool = true;
        }
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>().fieldOfView = 50f;
        // The Garage gets a PlayerCamera with a fixed target. Every other level gets a
        // CameraPhysics together with its settings component.
        if (level == "Garage") {
            var view = camera.AddComponent<PlayerCamera>();
            view.Yukseklik = 10f;
            view.prevButtonRight = true;
            view.target = target.transform;
        }
        else {
            var view = camera.AddComponent<CameraPhysics>();
            view.Yukseklik = 10f;
            view.prevButtonRight = true;
            var settings = camera.AddComponent<CameraPhysicsSettings>();
            settings.ShakeBool = settings.DistanceBool = settings.RotationBool = true;
        }
        var ui = new GameObject("UI");
        ui.AddComponent<MobilHandBrake>();
        ui.AddComponent<LoadedLevelJava>();
    }

    /// <summary>Runs one command line; one that can't be run here is said to be so.</summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. A blank line or a line
        // starting with # is skipped without the "cannot run" message.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith('#')) {
            return;
        }
        if (!Run(words)) {
            Console.WriteLine($"cannot run: {line.Trim()}");
        }
    }

    static bool Run(string[] words)
    {
        var car = GameObject.FindGameObjectWithTag("Player");
        float number = 0f;
        // The number is always taken from the last word, with the invariant culture, so "0.1"
        // parses in any locale. For "axis Mouse ScrollWheel 0.1" the axis name is "Mouse
        // ScrollWheel" and the number is 0.1.
        bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words[0]) {
            case "press" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Input.Press(key);
                return true;
            case "release" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Input.Release(key);
                return true;
            case "axis" when words.Length > 2 && numbered:
                Input.SetAxis(string.Join(' ', words[1..^1]), number);
                return true;
            // The car test uses Object's bool conversion, which is false when no Player object
            // exists or it has been destroyed.
            case "speed" when words.Length == 2 && numbered && car:
                car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, number);
                return true;
            case "slip" when words.Length == 2 && numbered && car:
                foreach (var tag in WheelTags) {
                    GameObject.FindGameObjectWithTag(tag).GetComponent<WheelCollider>().groundHit.sidewaysSlip = number;
                }
                return true;
            case "turn" when words.Length == 2 && numbered && car:
                // The chained assignment gives the car and the Target the same yaw. Pitch and roll
                // are set to 0.
                car.transform.eulerAngles = GameObject.FindGameObjectWithTag("Target").transform.eulerAngles = new Vector3(0f, number, 0f);
                return true;
            case "click" when words.Length == 2:
                // FindObjectsOfType returns an array before any message is sent. A handler that
                // makes or destroys objects therefore does not change which objects this click
                // reaches.
                foreach (var target in Object.FindObjectsOfType<GameObject>()) {
                    target.SendMessage(words[1]);
                }
                return true;
            // Each frame lasts 1/60 s, and the state is printed once at the end. "frames 0" only
            // prints.
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int frames) && frames >= 0:
                for (int i = 0; i < frames; i++) {
                    Application.Frame(1f / 60f);
                }
                PrintState();
                return true;
        }
        return false;
    }

    static void PrintState()
    {
        Console.WriteLine($"level {Application.loadedLevelName}, timeScale {F(Time.timeScale)}");
        var screen = Object.FindObjectOfType<LoadingEkrani>();
        // Only an instance placed in the scene is found here. The registered asset sits outside
        // the scene.
        if (screen) {
            Console.WriteLine($"  loading screen: alpha {F(screen.panel.color.a)}, text \"{screen.yazi.text}\"");
        }
        // Missing wheels are skipped, so in the menu no wheel lines are printed.
        foreach (var wheel in WheelTags.Select(GameObject.FindGameObjectWithTag).Where(w => w)) {
            var friction = wheel.GetComponent<WheelCollider>().sidewaysFriction;
            Console.WriteLine($"  {wheel.tag}: stiffness {F(friction.stiffness)}, asymptote {F(friction.asymptoteValue)}");
        }
        // The object cast gives ?? one operand type for both classes. The dynamic reads that
        // follow then work on whichever camera class is present.
        dynamic view = (object)Object.FindObjectOfType<CameraPhysics>() ?? Object.FindObjectOfType<PlayerCamera>();
        if (view != null) {
            Transform transform = view.transform;
            Vector3 position = transform.position, angles = transform.eulerAngles;
            Camera camera = transform.GetComponent<Camera>();
            Console.WriteLine($"  camera: position ({F(position.x)}, {F(position.y)}, {F(position.z)}), yaw {F(angles.y)}, pitch {F(angles.x)}, " +
                $"distance {F(view.distance)}, fieldOfView {F(camera.fieldOfView)}, targetHeight {F(view.targetHeight)}, " +
                $"targetRight {F(view.targetRight)}, rotationDampening {F(view.rotationDampening)}");
        }
    }

    /// <summary>
    /// The value is rounded to two decimals. Adding 0.0 turns a negative zero into zero, so -0.001
    /// prints as "0" rather than "-0".
    /// </summary>
    static string F(float value) => (Math.Round(value, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
}
