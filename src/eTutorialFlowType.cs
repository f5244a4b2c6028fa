/// <summary>
/// Points of the tutorial flow that the main room compares the saved tutorial flag with: each is
/// the eTutorialType step that closes the cluster in which that tutorial ends.
/// </summary>
public static class eTutorialFlowType
{
	public const eTutorialType endHeroSummon = eTutorialType.OfflineModeComplete;
	public const eTutorialType endHeroExp = eTutorialType.Phase1Complete;
	public const eTutorialType endQuest = eTutorialType.Phase1Complete;
	public const eTutorialType endHeroEnchantTutorial = eTutorialType.Reward4;
	public const eTutorialType endHeroEvo00 = eTutorialType.Reward7;
	public const eTutorialType endPvpTutorial = eTutorialType.Reward7;
}
