// Stand-in for the car physics package: not rebuilt, a plain stand-in. It keeps the values the
// game's scripts set and read and feeds the AI its inputs each physics step; no motion is
// simulated and no drift score is computed.
using UnityEngine;

public abstract class CarController : MonoBehaviour {
    public float throttleInput, brakeInput, steerInput, handbrakeInput, clutchInput;
    public bool startEngineInput;
    public int targetGear;
    public Drivetrain drivetrain;

    protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

    void Start() { drivetrain = GetComponent<Drivetrain>(); }

    void FixedUpdate() {
        GetInput(out throttleInput, out brakeInput, out steerInput, out handbrakeInput, out clutchInput, out startEngineInput, out targetGear);
    }
}

/// <summary>While controller is ai the car's AICarController drives it; otherwise it is off.</summary>
public class CarDynamics : MonoBehaviour {
    public enum Controller { player, ai }

    public Skidmarks skidmarks;
    public bool isBot;
    Controller driver;

    public Controller controller {
        get { return driver; }
        set { driver = value; Apply(); }
    }

    void Awake() { Apply(); }

    void Apply() {
        AICarController ai = GetComponent<AICarController>();
        if (ai != null) ai.enabled = driver == Controller.ai;
    }
}

public class Axles : MonoBehaviour {
    public Axle frontAxle = new Axle();
    public Axle rearAxle = new Axle();
}

public class Axle {
    public float sidewaysGripFactor, forwardGripFactor, camber;
}

public class Drivetrain : MonoBehaviour {
    public int gear;
}

public class Skidmarks : MonoBehaviour {
    public bool canDrift;
    public int driftScore;
}

public class CarCameras : MonoBehaviour {
    public float distance;
}

public class TouchButton {
    public GUITexture texture;
}

public class MobileCarController : MonoBehaviour {
    public TouchButton throttleButton = new TouchButton(), brakeButton = new TouchButton(), handbrakeButton = new TouchButton();
}

public class MobileArrowCarController : MonoBehaviour {
    public TouchButton throttleButton = new TouchButton(), brakeButton = new TouchButton(), handbrakeButton = new TouchButton();
    public TouchButton steerLeftButton = new TouchButton(), steerRightButton = new TouchButton();
}
