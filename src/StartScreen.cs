using UnityEngine;

/// <summary>
/// Start page class.
/// </summary>
public class StartScreen : CreatorPanel {
}
