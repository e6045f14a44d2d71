using UnityEngine;

/// <summary>
/// Behaviour comes entirely from TalnovoCamera.
/// </summary>
public class ScreenshotCamera : TalnovoCamera
{
}
