/*
 * Holds an inspector-editable list of RectTransforms and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlignAssetMenuButtons : MonoBehaviour
{
	public List<RectTransform> items = new List<RectTransform>();
}
