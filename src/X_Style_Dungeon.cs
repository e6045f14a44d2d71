/*
 * X_Style subclass with an empty body, so all of its behaviour is inherited.
 */
using UnityEngine;

public class X_Style_Dungeon : X_Style {


}
