// Stand-in of NGUI's UIBasicSprite: the sprite kind, flip and fill settings shared by sprites and textures; nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget {
	public enum Type {
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	public enum Flip {
		Nothing,
		Horizontally,
		Vertically,
		Both,
	}

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public virtual Type type {
		get { return mType; }
		set { mType = value; MarkAsChanged(); }
	}

	public Flip flip {
		get { return mFlip; }
		set { mFlip = value; MarkAsChanged(); }
	}

	/// <summary>Shown part of a filled sprite, 0 to 1.</summary>
	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); MarkAsChanged(); }
	}
}
