/*
 * TouchScript contracts used by this program. Gesture delegates can veto a touch, a gesture start,
 * or two gestures being recognized together, and a gesture manager holds one global delegate.
 * Display devices expose a name and DPI. Transform gestures raise started, changed and completed
 * events and can apply themselves to a Transform. Input sources update input, cancel touches and
 * hold an optional coordinate remapper. Layer delegates filter which touches a layer receives.
 */
using System;
using UnityEngine;

namespace TouchScript {
	public interface IDebuggable {
		bool DebugMode { get; set; }
	}

	public interface IGestureDelegate {
		bool ShouldReceiveTouch(TouchScript.Gestures.Gesture gesture, TouchPoint touch);
		bool ShouldBegin(TouchScript.Gestures.Gesture gesture);
		bool ShouldRecognizeSimultaneously(TouchScript.Gestures.Gesture first, TouchScript.Gestures.Gesture second);
	}

	public interface IGestureManager {
		IGestureDelegate GlobalGestureDelegate { get; set; }
	}
}

namespace TouchScript.Devices.Display {
	public interface IDisplayDevice {
		string Name { get; set; }
		float DPI { get; set; }
	}
}

namespace TouchScript.Gestures {
	public interface ITransformGesture {
		event EventHandler<EventArgs> TransformStarted;
		event EventHandler<EventArgs> Transformed;
		event EventHandler<EventArgs> TransformCompleted;
		void ApplyTransform(Transform target);
	}
}

namespace TouchScript.InputSources {
	public interface ICoordinatesRemapper {
		/// <summary>
		/// Maps a raw input position to the coordinate space that the input source reports.
		/// </summary>
		Vector2 Remap(Vector2 input);
	}

	public interface IInputSource {
		ICoordinatesRemapper CoordinatesRemapper { get; set; }
		void UpdateInput();
		void CancelTouch(TouchPoint touch, bool @return);
	}
}

namespace TouchScript.Layers {
	public interface ILayerDelegate {
		bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch);
	}
}
