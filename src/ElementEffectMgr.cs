using UnityEngine;

/// <summary>
/// The element mark of a tile (an element orb the hero picks up): which element it shows, whether
/// in its other look, and whether it has been taken.
/// </summary>
public class ElementEffectMgr : MonoBehaviour {
	// set once the mark has been hidden (taken); a shown board hides it again
	public bool is_deleted = false;

	int element_type = 0;
	bool is_value = false;
	bool is_shown = false;
	bool is_rendered = true;
	int render_layer = 0;
	Color current_color = Color.white;

	public int ElementType {
		get { return element_type; }
	}

	public bool IsValue {
		get { return is_value; }
	}

	public bool IsShown {
		get { return is_shown; }
	}

	public bool IsRendered {
		get { return is_rendered; }
	}

	public int Layer {
		get { return render_layer; }
	}

	public Color CurrentColor {
		get { return current_color; }
	}

	// Shows the mark of element_type; is_value picks its other look (an element the party does
	// not hold). play_effect false shows the mark without its particles.
	public void Init( bool is_value, int element_type, bool play_effect = true ) {
		this.is_value = is_value;
		this.element_type = element_type;
		is_deleted = false;
		is_shown = true;
		is_rendered = true;

		if( play_effect == false )
			HideChildParticle();
	}

	public void HideAll() {
		is_deleted = true;
		is_shown = false;
		HideChildParticle();
	}

	public void HideChildParticle() {
		foreach( ParticleSystem ps in GetComponentsInChildren<ParticleSystem>( true ) )
			ps.Stop();
	}

	public void SetCurrentElementColor( Color color ) {
		current_color = color;
	}

	public void SetRenderer( bool is_val ) {
		is_rendered = is_val;
		foreach( Renderer r in GetComponentsInChildren<Renderer>( true ) )
			r.enabled = is_val;
	}

	public void SetAllLayer( int layer ) {
		render_layer = layer;
		foreach( Renderer r in GetComponentsInChildren<Renderer>( true ) ) {
			if( r.material != null )
				r.material.renderQueue = layer;
		}
	}
}
