/*
 * A button with no behaviour beyond what TalnovoButton gives it.
 */
using UnityEngine;

public class StartScene : TalnovoButton {

}
