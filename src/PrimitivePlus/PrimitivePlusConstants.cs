/*
 * Path fragments for PrimitivePlus content: a resources root, plus folder names for materials and
 * meshes.
 */
namespace PrimitivePlus {
	public static class PrimitivePlusConstants {
		public const string PRIMITIVE_PLUS_RESOURCES = "Assets/PrimitivePlus/Resources/";
		public const string PRIMITIVE_PLUS_MATERIALS = "Materials/";
		public const string PRIMITIVE_PLUS_MESHES = "Meshes/";
	}
}
