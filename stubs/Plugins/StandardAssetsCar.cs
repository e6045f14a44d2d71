// Stand-in for Unity Standard Assets' car (UnityStandardAssets.Vehicles.Car CarController, CarAudio); no car physics or sound here.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		public WheelCollider[] m_WheelColliders = new WheelCollider[0];
		public float m_FullTorqueOverAllWheels;
		public float m_Topspeed;

		public float CurrentSpeed { get; set; }
	}

	public class CarAudio : MonoBehaviour
	{
		public void StartSound()
		{
		}

		public void StopSound()
		{
		}
	}
}
