/*
 * Seventeen error message keys, covering scenario labels, If/ElseIf/Else/EndIf blocks, layers,
 * tags, sound types and tweens.
 */
namespace Utage
{
	public enum AdvErrorMsg
	{
		Import,
		NotLinkedScenarioLabel,
		RedefinitionScenarioLabel,
		NotFoundScnarioLabel,
		NotSettingSheet,
		UnknownTag,
		SoundType,
		BgLayerIsNotDefined,
		ReadLayerSaveData,
		ElseIf,
		Else,
		EndIf,
		CommnadParseNull,
		NotScenarioLabel,
		NotFoundTweenGameObject,
		UpdateSceneLabel,
		EndSceneGallery
	}
}
