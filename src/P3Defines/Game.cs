using UnityEngine;

namespace P3Defines
{
    // 게임 정의.
    public static class Game
    {
        // Scale of a fighter's bone animation in battle, and of the leader walking on the puzzle
        // board (the board's effects use the same 0.7).
        public static readonly Vector3 BATTLE_CHARACTER_SCALE = new Vector3(1f, 1f, 1f);
        public static readonly Vector3 PUZZLE_CHARACTER_SCALE = new Vector3(0.7f, 0.7f, 1f);

        // Highest account level; a level with no row in the user level table stops earlier.
        public const int MAX_USER_LEVEL = 100;
    }
}
