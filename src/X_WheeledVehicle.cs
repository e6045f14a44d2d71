/*
 * Drives a standard-assets CarController. Initialization applies grip, caches the controller and
 * its audio, and records the starting top speed and torque. Each update reads the rigidbody
 * velocity in local space to decide direction, then UpdateSpeed rewrites the controller's limits:
 * the backwards cap when reversing, the recorded baseline otherwise, and baseline times
 * SpeedMultiplyer while a boost coroutine runs. SpeedBoost starts that timed coroutine on game,
 * and Recycle stops it and restores the defaults. Engine sound plays only in the editor and play
 * substates.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;

[RequireComponent(typeof(CarController))]
public class X_WheeledVehicle : X_VehicleAsset
{
    /// <summary>
    /// Fetched with GetComponent in Initialization; distinct from the serialized carController that
    /// SetGrip uses.
    /// </summary>
    private CarController car;
    private CarAudio carSound;
	public CarController carController;

    [Tooltip("Is the vehicle going backwards")]
    public bool GoingBackwards = false;
    [Tooltip("If the currentspeed is not reaching the topspeed it might be because of its scale")]
    public float CurrenSpeed = 0f;
    [Header("Speeds")]
    [Tooltip("The speedcap for backwards driving")]
    public float BackwardsTopSpeed = 15f;

	public float gripMultiplier = 1.0f;

    [Header("Speed Boost")]
    [Tooltip("Multiplies the Topspeed and the Torque over all Wheels by the input factor")]
    public float SpeedMultiplyer = 5f;
    [Tooltip("Duration the Topspeed is multiplied and then set back")]
    public float BoostDuration = 3f;

    private bool isBoosting;
    /// <summary>
    /// Baselines for UpdateSpeed; set equal to the defaults in Initialization, which Recycle
    /// restores directly.
    /// </summary>
    private float startTorque, startTopspeed;
    private float defaultTopSpeed, defaultTorque;

    private Vector3 DrivingDirection;

    private IEnumerator speedBoostRoutine;

	public override void Initialization (Game game, int id = -1)
	{
		base.Initialization (game, id);
		// Runs before car is fetched, so grip depends on carController being assigned in the
		// inspector.
		SetGrip ();

        car = GetComponent<CarController>();
        carSound = GetComponent<CarAudio>();

        defaultTopSpeed = car.m_Topspeed;
        defaultTorque = car.m_FullTorqueOverAllWheels;

        startTopspeed = defaultTopSpeed;
        startTorque = defaultTorque;
    }

    protected override void UpdateChild()
    {
        base.UpdateChild();

        // Direction must be known before UpdateSpeed picks the forward or backwards cap.
        UpdateDrivingDireciton();
        UpdateSpeed();
    }

    private void UpdateSpeed()
    {
        if (!isBoosting)
        {
            if (!GoingBackwards)
            {
                // Writes only when the value differs, leaving the controller untouched on steady
                // frames.
                if (car.m_Topspeed != startTopspeed)
                {
                    car.m_Topspeed = startTopspeed;
                }
            }
            else
            {
                // Assigned every reversing frame while torque still returns to its baseline below.
                car.m_Topspeed = BackwardsTopSpeed;
            }
            if (car.m_FullTorqueOverAllWheels != startTorque)
            {
                car.m_FullTorqueOverAllWheels = startTorque;
            }
        }
        else
        {
            // Example: a 100 top speed and 1500 torque with SpeedMultiplyer 5 become 500 and 7500
            // until the boost ends.
            if (car.m_Topspeed != startTopspeed * SpeedMultiplyer)
            {
                car.m_Topspeed = startTopspeed * SpeedMultiplyer;
            }
            if (car.m_FullTorqueOverAllWheels != startTorque * SpeedMultiplyer)
            {
                car.m_FullTorqueOverAllWheels = startTorque * SpeedMultiplyer;
            }
        }
        // Copied out each update so the current speed is visible on this component.
        CurrenSpeed = car.CurrentSpeed;
    }

    private void UpdateDrivingDireciton()
    {
        DrivingDirection = transform.InverseTransformDirection(_rigidbody.velocity);
        // Negative local z means moving against the vehicle's forward axis; standing still counts
        // as forward.
        GoingBackwards = DrivingDirection.z < 0f ? true : false;
    }

    public override void OnSubStateChangeSpecific(GuiSubState subState)
    {
        base.OnSubStateChangeSpecific(subState);

        if (subState == GuiSubState.editorPlay || subState == GuiSubState.playPlay)
        {
            carSound.StartSound();
        }
        else
        {
            carSound.StopSound();
        }
    }

    public override void Recycle()
    {
        base.Recycle();

        if (speedBoostRoutine != null)
        {
            // Stopped on game because the coroutine was started there.
            game.StopCoroutine(speedBoostRoutine);
            speedBoostRoutine = null;
        }

        isBoosting = false;
        CurrenSpeed = 0f;
        // Restores the values read at Initialization, discarding any boost or reverse cap.
        car.m_Topspeed = defaultTopSpeed;
        car.m_FullTorqueOverAllWheels = defaultTorque;
    }

    public void SpeedBoost()
    {
        // Calls during an active boost are ignored, so a boost is never extended or restarted
        // mid-run.
        if (!isBoosting)
        {
            if (speedBoostRoutine != null)
            {
                game.StopCoroutine(speedBoostRoutine);
            }
            speedBoostRoutine = StartSpeedBoost(BoostDuration);
            game.StartCoroutine(speedBoostRoutine);
        }
    }

    private IEnumerator StartSpeedBoost(float boostDuration)
    {
        isBoosting = true;
        yield return new WaitForSeconds(boostDuration);
        // Once cleared, the next UpdateSpeed returns top speed and torque to their baselines.
        isBoosting = false;
    }

	public void SetGrip(){
		// Sets only forward friction stiffness on each wheel to gripMultiplier; sideways friction
		// is left alone. The curve is a struct, so it is copied, edited and assigned back.
		WheelCollider[] wheels = carController.m_WheelColliders;

		foreach (WheelCollider wheelCollider in wheels) {
			WheelFrictionCurve fric = wheelCollider.forwardFriction;
			fric.stiffness = gripMultiplier;
			wheelCollider.forwardFriction = fric;
		}
	}
}
