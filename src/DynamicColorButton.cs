/*
 * Holds a reference to a Button and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicColorButton : MonoBehaviour 
{
    #region Variables

    public Button button;

    #endregion

    #region Callbacks

    #endregion
}
