// Stand-in for UnityEngine.Canvas and CanvasGroup (engine not available here).

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;

		public static void ForceUpdateCanvases()
		{
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool blocksRaycasts { get; set; } = true;
		public bool interactable { get; set; } = true;
	}
}
