/// <summary>
/// Damage rank of a grade: E is rank 1 (grade 1) up to A, rank 5.
/// </summary>
public enum eRankCategory
{
	E = 1,
	D,
	C,
	B,
	A,
}
