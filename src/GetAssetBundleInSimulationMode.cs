/*
 * Plain class, not a component, with no members at all.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GetAssetBundleInSimulationMode  {

}
