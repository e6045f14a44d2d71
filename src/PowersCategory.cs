using UnityEngine;

/// <summary>
/// Category entry of the powers inventory; no behaviour of its own.
/// </summary>
public class PowersCategory : MonoBehaviour
{
}
