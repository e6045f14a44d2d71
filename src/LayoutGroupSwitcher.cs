/*
 * Declares private phone and tablet layout group fields with no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutGroupSwitcher : MonoBehaviour {
	private LayoutGroup phoneLayoutGroup;
	private LayoutGroup tabletLayoutGroup;
}
