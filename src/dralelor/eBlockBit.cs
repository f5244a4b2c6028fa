namespace dralelor {
	// Bits of a puzzle block's state, as BattleNetworkLogic lays a floor out (DefineMap's bits; 64 for
	// a nothing or dark block, 128 for a tree, altar or escape block). PuzzleLogic tests each with
	// (bit & value) == bit.
	public enum eBlockBit {
		_NONE = 64,
		_EVENT = 4,
		_GATE = 8,
		_START = 16,
		_BOX = 2,
		_CLOUD = 64,
		_TREE = 128,
	}
}
