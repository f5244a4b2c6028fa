// Stand-in of NGUI's UITexture: holds the texture, material and shader it would draw; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite {
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Shader mShader;

	public override Texture mainTexture {
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set { mTexture = value; MarkAsChanged(); }
	}

	public override Material material {
		get { return mMat; }
		set { mMat = value; MarkAsChanged(); }
	}

	public override Shader shader {
		get { return mMat != null ? mMat.shader : mShader; }
		set { mShader = value; MarkAsChanged(); }
	}

	/// <summary>Takes the texture's own size.</summary>
	public override void MakePixelPerfect() {
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null) SetDimensions(tex.width, tex.height);
	}
}
