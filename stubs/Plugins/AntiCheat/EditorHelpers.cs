// Stand-in of CodeStage Anti-Cheat Toolkit's EditorHelpers namespace: the files name it in using lines only; its editor-side helpers have no part outside the Unity editor.
namespace CodeStage.AntiCheat.ObscuredTypes.EditorHelpers {
}
