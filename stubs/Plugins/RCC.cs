// Stand-in for Realistic Car Controller (RCC_CarControllerV3, RCC_MobileButtons, RCC_UIController, RCC_Camera); no car physics here, fields are kept.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
	public bool engineRunning;
	public bool AIController;
	public float gasInput;
	public float brakeInput;
	public float steerInput;

	public void OnGetCars()
	{
	}

	public void StartControls()
	{
		canControl = true;
	}

	public void StopControls()
	{
		canControl = false;
	}

	public void KillOrStartEngine()
	{
		engineRunning = !engineRunning;
	}
}

public class RCC_MobileButtons : MonoBehaviour
{
	public RCC_CarControllerV3[] carControllers = new RCC_CarControllerV3[0];

	// The plug-in's buttons drive every car controller in the scene.
	void Update()
	{
		carControllers = FindObjectsOfType<RCC_CarControllerV3>();
	}
}

public class RCC_UIController : MonoBehaviour
{
	public bool pressing;
}

public class RCC_Camera : MonoBehaviour
{
	public Transform _playerCar;
}
