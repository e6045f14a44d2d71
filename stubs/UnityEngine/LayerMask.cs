// Stand-in for UnityEngine.LayerMask (engine not available here); the project's layers get fixed numbers 8-12.
using System;

namespace UnityEngine {

	[Serializable]
	public struct LayerMask {
		/// <summary>
		/// These names are a fixed table, whereas Unity reads layer names from the project's tag
		/// and layer settings.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Ground", "X_Asset", "X_Asset_Dragging", "AssetGhost", "Slingshot" };

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal) {
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}

		public static int NameToLayer(string layerName) {
			if (string.IsNullOrEmpty(layerName)) {
				return -1;
			}
			return Array.IndexOf(names, layerName);
		}

		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			foreach (string name in layerNames) {
				int layer = NameToLayer(name);
				if (layer != -1) {
					mask |= 1 << layer;
				}
			}
			return mask;
		}
	}
}
