// Stand-in for the TouchScript library (Gesture, ScreenTransformGesture, TouchPoint, TouchLayer); no touch input here, Transformed is raised by the host or a test.
using System;
using UnityEngine;

namespace TouchScript
{
	public class TouchPoint
	{
	}
}

namespace TouchScript.Layers
{
	public class TouchLayer : MonoBehaviour
	{
	}
}

namespace TouchScript.Gestures
{
	public class Gesture : MonoBehaviour
	{
	}

	// Not an ITransformGesture: that interface is declared in src/, which this assembly cannot see.
	public class ScreenTransformGesture : Gesture
	{
		public event EventHandler<EventArgs> Transformed;

		public Vector3 DeltaPosition { get; private set; }
		public float DeltaRotation { get; private set; }
		public float DeltaScale { get; private set; } = 1f;

		// Test and host hook: one transform step of the gesture.
		public void RaiseTransformed(Vector3 deltaPosition, float deltaRotation, float deltaScale)
		{
			DeltaPosition = deltaPosition;
			DeltaRotation = deltaRotation;
			DeltaScale = deltaScale;
			if (Transformed != null)
				Transformed(this, EventArgs.Empty);
		}
	}
}
