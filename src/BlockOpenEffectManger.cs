using UnityEngine;

/// <summary>
/// Plays the effect of a board tile being opened, at the tile's position on the board; a boss
/// tile has its own effect.
/// </summary>
public class BlockOpenEffectManger : MonoBehaviour {
	public GameObject goOpenBlockEffect;
	public GameObject goOpenBossEffect;

	int open_count = 0;

	public int OpenCount {
		get { return open_count; }
	}

	public void PlayOpenBlockEffect( Vector3 local_pos ) {
		Play( goOpenBlockEffect, local_pos );
	}

	public void PlayOpenBossEffect( Vector3 local_pos ) {
		Play( goOpenBossEffect, local_pos );
	}

	void Play( GameObject effect, Vector3 local_pos ) {
		++open_count;
		if( effect == null )
			return;

		effect.transform.localPosition = new Vector3( local_pos.x, local_pos.y, effect.transform.localPosition.z );
		effect.SetActive( true );
		foreach( ParticleSystem ps in effect.GetComponentsInChildren<ParticleSystem>( true ) ) {
			ps.Simulate( 0.0f );
			ps.Play();
		}
	}
}
