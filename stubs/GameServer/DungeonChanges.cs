// Stand-in of the game's server: the dungeon's requests (a floor's map and monsters, the battle's end,
// the floor's result); no rule of the real server is rebuilt.
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class DungeonChanges {
		/// <summary>Every floor is map 1 of the MapTile table; its monster tiles hold one monster each.</summary>
		public const int MapId = 1;
		public static readonly int[] MonsterBlocks = { 16, 19 };

		/// <summary>The floor's map and its monsters, on the map's monster tiles.</summary>
		public static void FloorInNew(object request, object response, Account account) {
			ResDungeonFloorInNew res = (ResDungeonFloorInNew)response;
			res.map_id = MapId;
			foreach (int block in MonsterBlocks)
				res.monster.Add(new MonsterBlock { block_no = block, leader_monster = 1 });
		}
	}
}
