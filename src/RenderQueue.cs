/// <summary>
/// Render queues of the puzzle board's items, drawn over the tiles (transparent queue 3000): the
/// element marks, then the chest boxes and their rewards on top.
/// </summary>
public enum RenderQueue
{
	BlockItem = 3100,
	BoxItem = 3200,
}
