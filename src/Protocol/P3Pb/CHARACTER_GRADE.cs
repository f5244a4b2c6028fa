namespace P3Pb {
	// Character grades as the protocol numbers them: grade N is N.
	public enum CHARACTER_GRADE {
		CHARACTER_GRADE_SIX = 6,
	}
}
