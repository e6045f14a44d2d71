/*
 * Standard asset enumerations: antialiasing algorithms, car drive layouts and speed units, and
 * water rendering quality.
 */
namespace UnityStandardAssets.ImageEffects {
	public enum AAMode {
		FXAA2 = 0,
		FXAA3Console = 1,
		FXAA1PresetA = 2,
		FXAA1PresetB = 3,
		NFAA = 4,
		SSAA = 5,
		DLAA = 6,
	}
}

namespace UnityStandardAssets.Vehicles.Car {
	internal enum CarDriveType {
		FrontWheelDrive = 0,
		RearWheelDrive = 1,
		FourWheelDrive = 2,
	}

	internal enum SpeedType {
		MPH = 0,
		KPH = 1,
	}
}

namespace UnityStandardAssets.Water {
	/// <summary>
	/// Declared from high to low, but numbered so that Low is 0 and High is 2.
	/// </summary>
	public enum WaterQuality {
		High = 2,
		Medium = 1,
		Low = 0,
	}
}
