/*
 * Responsive grid exposing its LayoutElement so the loader can reset its minimum height.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamesGrid : ResponsiveAutoGrid
{
	public LayoutElement layoutElement;
}
