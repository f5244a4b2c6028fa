public enum EffectRenderType {
	/// <summary>
	/// The values run 0 to 8 in declaration order, so Bone is the default.
	/// </summary>
	Bone,
	Position,
	TargetBody,
	Projectile,
	EnemyScreen,
	AllyScreen,
	TargetRoot,
	CenterScreen,
	TargetWeapon,
	// an effect on the given transform at its fighter's battle scale (0.7 without one)
	Map
}
