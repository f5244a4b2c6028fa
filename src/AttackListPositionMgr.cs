/*
 * Places a party-position icon and picks its sprite. SetMyPosition hides the sprite for index 0
 * and shows it for other indices. It then works out the offset and the sprite name from the index.
 * For enemies the index is first remapped through enemy_positions, which flips the four corners
 * left to right.
 */
using UnityEngine;

public class AttackListPositionMgr : MonoBehaviour
{
	//-------------------------------------------------
	// Variables
		
		public UISprite sprite;

		/// <summary>
		/// Maps an enemy index to a corner: enemy 1 becomes 3, giving (-20,-20) where an ally 1
		/// gets (20,-20). Enemy indices outside 0 to 4 throw IndexOutOfRangeException.
		/// </summary>
		private int[] enemy_positions = new int[]{0,3,4,1,2};
		
	//-------------------------------------------------
	// Default Event function

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
	//-------------------------------------------------
	// Implements
		public void SetMyPosition( int position_index, bool is_enemy = false )
		{
			if (sprite != null)
			{
				if(position_index == 0)
				{
					sprite.enabled = false;
				}
				else
				{
					sprite.enabled = true;
				}

				sprite.transform.localPosition = GetIconPosition(position_index,is_enemy);
				sprite.spriteName = GetSpriteName(position_index,is_enemy);
			}
		}
	//-------------------------------------------------
	// getter/setter
		string GetSpriteName(int position_index, bool is_enemy) {
			
			string s = string.Empty;
			// For example, enemy index 2 gives "UI_PartyIndex02_01".
			s =  string.Format("UI_PartyIndex0{0}_0{1}",position_index,is_enemy?1:0);
			return s;
		}
		Vector3 GetIconPosition(int position_index, bool is_enemy) {
			
			Vector3 pos = Vector3.zero;
			
			if(is_enemy)
			{
				position_index = enemy_positions[position_index];
			}
			
			switch(position_index)
			{
			case 1:
				pos.x = 20;
				pos.y = -20;
				break;
			case 2:
				pos.x = 20;
				pos.y = 20;
				break;
			case 3:
				pos.x = -20;
				pos.y = -20;
				break;
			case 4:
				pos.x = -20;
				pos.y = 20;
				break;
			}
			
			return pos;
		}
	//-------------------------------------------------
}
