using UnityEngine;

/// <summary>
/// Drag and drop area of a NewUIDragItem; no behaviour of its own.
/// </summary>
public class NewUIDragDrop : MonoBehaviour
{
}
