/// <summary>
/// The item being dragged between drop items and the helper that follows the pointer.
/// </summary>
public static class Global
{
	public static NewUIDragItem draggedItem;
	public static NewUIDragItem dragHelper;
}
