using UnityEngine;

/// <summary>
/// This component allow you to set user provided texrue as a alpha texture for UI item
/// This is usefull for UI circle progress bar
/// </summary>
public class MaskTextureSetter : MonoBehaviour {


	public const string texMaskName = "_AlphaTex";

	public UITexture texMain;
	public Texture texMask;
	
	/// <summary>
	/// Sets the mask texture.
	/// </summary>
	public void UpdateMaskTex() {
		// A material is created from the texture's shader only when none is set. Otherwise the
		// existing material is changed in place, including when it is shared.
		if(texMain.material == null) {
			texMain.material = new Material(texMain.shader);
		}
		
		texMain.material.SetTexture(MaskTextureSetter.texMaskName, texMask);
	}
}
