using UnityEngine;

/*
 * A panel is a UI canvas group that can be faded in and out.
 */
public class Panel : NewUICanvasGroup {

}
