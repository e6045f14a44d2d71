/*
 * UI image that records which X_Asset it represents in a stacked list.
 */
using UnityEngine;
using UnityEngine.UI;

public class StackedItem : NewUIImage {

    public X_Asset correspondingAsset;

}
