/*
 * Loads one battle background map for a dungeon. LoadMap picks a prefab slot through GetMapIndex
 * and instantiates that prefab. It then parents the copy under this object with local position
 * zero and local scale one, so the map sits exactly on this object.
 */
using UnityEngine;

public class BattleScrollMapMgr : MonoBehaviour {

    public GameObject[] battle_scroll_maps;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }

    public void LoadMap(int dungeon_index) {

        GameObject inst_map = (GameObject)Instantiate(battle_scroll_maps[GetMapIndex(dungeon_index)]);

        Vector3 pos = Vector3.zero;

        inst_map.transform.parent = this.gameObject.transform;

        inst_map.transform.localPosition = pos;

        inst_map.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Dungeons 1 to 6 map to slots in a shuffled order, for example dungeon 1 gives slot 3. Any
    /// other index, including 0 or a negative one, falls through to slot 0.
    /// </summary>
    private int GetMapIndex(int dungeon_index) {

        int map_index = 0;

        switch( dungeon_index ) {
            case 1: { map_index = 3; break; }
            case 2: { map_index = 2; break; }
            case 3: { map_index = 1; break; }
            case 4: { map_index = 4; break; }
            case 5: { map_index = 6; break; }
            case 6: { map_index = 5; break; }
        }

        return map_index;
    }
}
