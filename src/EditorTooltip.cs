/*
 * A NewUICanvasGroup used for editor tooltips, with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditorTooltip : NewUICanvasGroup {
    
}
