namespace dralelor {
	// Bits of a puzzle block's state; PuzzleLogic tests each with (bit & value) == bit, so each is its own bit.
	public enum eBlockBit {
		_NONE = 1,
		_EVENT = 2,
		_GATE = 4,
		_START = 8,
		_BOX = 16,
		_CLOUD = 32,
		_TREE = 64,
	}
}
