namespace dralelor {
	// Row of a hero in a party; every name the callers use for the front row is 0, for the back row 1.
	public enum ePartyFormation {
		FRONT = 0,
		Front = 0,
		FORWARD = 0,
		eFormationFront = 0,
		eFormation_Front = 0,
		BACK = 1,
		eFormationBack = 1,
		eFormation_Rear = 1,
		MIDDLE = 2,
	}
}
