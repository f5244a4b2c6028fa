using UnityEngine;

/// <summary>
/// The screen shown when the hero finds something on the board (a box, a power up, a trap…): Play
/// shows the find, Play2 the second line (the penalty of a leaking move count).
/// </summary>
public class ExplorationScreen : MonoBehaviour {
	ExplorationBuffType buff_type = ExplorationBuffType.None;
	ExplorationBuffType buff_type2 = ExplorationBuffType.None;
	int play_count = 0;

	public ExplorationBuffType BuffType {
		get { return buff_type; }
	}

	public ExplorationBuffType BuffType2 {
		get { return buff_type2; }
	}

	public int PlayCount {
		get { return play_count; }
	}

	public void SetData( ExplorationBuffType type, ExplorationBuffType type2 ) {
		buff_type = type;
		buff_type2 = type2;
	}

	public void Play() {
		++play_count;
		gameObject.SetActive( true );
		Debug.Log( "Exploration : " + buff_type );
	}

	public void Play2() {
		if( buff_type2 == ExplorationBuffType.None )
			return;
		Debug.Log( "Exploration : " + buff_type2 );
	}
}
