/*
 * Abstract component that holds app settings, with a custom setup step that subclasses supply.
 */
using UnityEngine;

public abstract class Config : MonoBehaviour {
  public bool singleChannelApp;
  public string slug;

  public abstract void RunCustomConfig();
}
