/// <summary>
/// Axis a DragBoxMgr reads.
/// </summary>
public enum eDragType
{
	DragType_Horizontal = 0,
}
