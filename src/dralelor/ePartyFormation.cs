namespace dralelor {
	public enum ePartyFormation {
		FRONT = 0,
		MIDDLE = 1,
		FORWARD = 2,
		BACK = 3,
		eFormationFront = 4,
		eFormationBack = 5,
		Front = 6,
		eFormation_Front = 7,
		eFormation_Rear = 8,
	}
}
