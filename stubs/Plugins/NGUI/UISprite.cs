// Stand-in of NGUI's UISprite: holds its atlas and sprite name; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite {
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas {
		get { return mAtlas; }
		set { mAtlas = value; MarkAsChanged(); }
	}

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; MarkAsChanged(); }
	}

	/// <summary>
	/// True for any non-empty name; NGUI's UISprite also requires the atlas to contain that sprite.
	/// </summary>
	public bool isValid { get { return !string.IsNullOrEmpty(mSpriteName); } }

	public override Material material {
		get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
		set { }
	}

	public override Texture mainTexture {
		get { Material mat = material; return mat != null ? mat.mainTexture : null; }
		set { }
	}
}
