// Namespace that NewBattleManager names in a using line; it holds no type the game calls.
namespace RewardItem {
}
