namespace dralelor {
	// Row of a hero in a party: the callers send 1 for the front row and 2 for the back row (ReqSetParty), and read the front row back under every front name.
	public enum ePartyFormation {
		FRONT = 1,
		Front = 1,
		FORWARD = 1,
		eFormationFront = 1,
		eFormation_Front = 1,
		BACK = 2,
		eFormationBack = 2,
		eFormation_Rear = 2,
		MIDDLE = 3,
	}
}
