/// <summary>
/// Direction of a finished drag.
/// </summary>
public enum eDragEventType
{
	DragNone = 0,
	DragLeft,
	DragRight,
	DragUp,
	DragDown,
}
