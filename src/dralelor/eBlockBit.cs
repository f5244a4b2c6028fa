namespace dralelor {
	public enum eBlockBit {
		_NONE = 0,
		_EVENT = 1,
		_GATE = 2,
		_START = 3,
		_BOX = 4,
		_CLOUD = 5,
		_TREE = 6,
	}
}
