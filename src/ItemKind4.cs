namespace P3FrontServerCommon
{
	/// <summary>
	/// Item kinds shared with the server; a puzzle parameter defaults to the element kind.
	/// </summary>
	public static class ItemKind4
	{
		public const int ITEM_KIND_ELEMENT = 4;
	}
}
