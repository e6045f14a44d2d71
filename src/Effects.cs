using UnityEngine;

/// <summary>
/// Holder of the scene's effects (Scene.effects). Nothing is called on it.
/// </summary>
public class Effects : MonoBehaviour
{
}
