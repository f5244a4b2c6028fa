/*
 * Shows a speech balloon above a given position for a limited time, with text, a background chosen
 * from the speaker's action and an optional icon. SetMessage does the work in order: it activates
 * the object, chooses a background style, sets the label text, sizes the background from the
 * label's text width and height, lifts the balloon by half the box height, then places the label
 * and icon. The text must be set before the box is sized, because both box methods read the
 * label's total text size. Update counts m_remainTime down and hides the balloon once it runs out;
 * -10 marks an idle balloon.
 */
using UnityEngine;
using P3FrontServerCommon;

public class NewSpeechBalloons : MonoBehaviour {
	/// <summary>
	/// Side length of the corner and edge slices before scale_rate is applied; SetResizeBox also
	/// adds the height to the height it returns.
	/// </summary>
	private const float kOutline_width = 20.0f;
	private const float kOutline_height = 20.0f;


	/// <summary>
	/// Indices into m_backSprite, so that array needs at least ten entries, with ARROW at index 9.
	/// </summary>
	private enum BackSlice {
			LEFTUP,
			CENTERUP,
			RIGHTUP,
			LEFTMIDDLE,
			CENTERMIDDLE,
			RIGHTMIDDLE,
			LEFTDOWN,
			CENTERDOWN,
			RIGHTDOWN,
			ARROW,
			SLICEMAX
	};

	/// <summary>
	/// RESIZE_ABLE draws the nine-slice background; every other value uses fixedBackground with a
	/// sprite named by GetFixedSprites.
	/// </summary>
	private enum SpeechImgType {
		RESIZE_ABLE,
		ATTACK,
		HIT,
		NORMAL,
		BUF,
		HEAL,
		SPEECH_IMG_TYPE_MAX
	};

	public EffectManager m_talkLabel;
	public UISprite[] m_backSprite = null;
	public GameObject background;
	public GameObject fixedBackground;
	/// <summary>
	/// -10 is the idle value: Update hides the object only while the value is in (-10, 0], and does
	/// nothing at -10 or below.
	/// </summary>
	private float m_remainTime = -10.0f;
	public Vector3 m_myPos;
	public Vector3 defaultVector = new Vector3(0.0f, 220.0f, -20.0f);
	private float scale_rate = 1.0f;
	/// <summary>
	/// Added to the arrow's downward offset below the bottom edge slices.
	/// </summary>
	private float arrow_offy = -7.2f;
	public SpriteRenderer sprite = null;
	public UISprite fixedSprite;
	//---------------------------------- 
	/// <summary>
	/// iconの情報
	/// </summary>
	public class _icon 
	{
		public Vector3 pos;
		public Vector3 localscale;
		public int atlas_num;
		public string sprite_name;
	};
	//---------------------------------- 
	void Awake () {
		// Sizing at zero gives X = Y = 0, so every slice is laid out around a 20 by 20 inner area.
		Transform back_transform = transform.FindChild("Background");
		Transform fix_transform = fixedBackground.transform.FindChild("Sprite");
		defaultVector = new Vector3(0.0f, 220.0f, -20.0f);
		SetBoxSize(Vector3.zero, SpeechImgType.RESIZE_ABLE);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		/*残時間減算*/
		if( m_remainTime > 0.0f )
		{
			// For example, a remain_time of 3 counts down over about three seconds of frames. On
			// the first frame at or below zero, the else branch hides the object and resets the
			// value to -10, so it hides only once.
			m_remainTime -= Time.deltaTime;
		}
		/*非表示化*/
		else if( m_remainTime <= 0.0f && m_remainTime > -10.0f )
		{
			m_remainTime = -10.0f;
			this.gameObject.SetActive(false);
		}
	}

	//////////////////////////////////////
	public void StopSpeechBallon()
	{
		// Update does not run on an inactive object, so the 0 stays until the next SetMessage
		// overwrites it.
		m_remainTime = 0;
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// 吹き出しの状態を変更する
	/// </summary>
	private void SetBackImgType(SpeechImgType type) {
		// Fixed balloons use a smaller label (size 10, width 150) than the resizable one (12,
		// 200).
		if (type == SpeechImgType.RESIZE_ABLE) {
			this.background.SetActive(true);
			fixedBackground.SetActive(false);
			m_talkLabel.m_character_size = 12;
			m_talkLabel.m_max_width = 200;
		}else{
			this.background.SetActive(false);
			fixedBackground.SetActive(true);
			this.fixedSprite.spriteName = GetFixedSprites(type);
			m_talkLabel.m_character_size = 10;
			m_talkLabel.m_max_width = 150;
		}
	}

	/// <summary>
	/// 吹き出しの画像取得
	/// </summary>
	private string GetFixedSprites(SpeechImgType type) {
		// Types without a case, including RESIZE_ABLE, return an empty name.
		string sprites = string.Empty;
		switch (type) {
			case SpeechImgType.ATTACK:
				sprites = "attSpeech";
				break;
			case SpeechImgType.HIT:
				sprites = "hitSpeech";
				break;
			case SpeechImgType.NORMAL:
				sprites = "normalSpeech";
				break;
			case SpeechImgType.BUF:
				sprites = "bufSpeech";
				break;
			case SpeechImgType.HEAL:
				sprites = "healSpeech";
				break;
		}
		return sprites;
	}
	
	/// <summary>
	/// メッセージをセットする
	/// </summary>
	public void SetMessage( string text, Vector3 pos, Vector3 size, float remain_time, _icon icon, TimeTextMgr.eMessageType type , BattleSpeechMgr.skill_info info, bool is_puzzle_msg = false) {
		gameObject.SetActive(true);
		// A remain_time at or below -10 leaves the balloon shown until StopSpeechBallon is called.
		m_remainTime = remain_time;
		gameObject.transform.localPosition = pos;
		// The style and label size fields are set before SetText, so the text is laid out with
		// them already in place.
		SpeechImgType img_type = this.GetBackImgType(info);
		this.SetBackImgType(img_type);
		if (text != null) {
			m_talkLabel.SetText(text, true);
		}else{
			m_talkLabel.SetText(string.Empty, false);
		}

		m_myPos = pos;
		Vector3 bg_scale = background.transform.localScale;
		Vector3 bubble_scale = new Vector3(1.3f, 1.3f, 1f);
		if( is_puzzle_msg == true ) bubble_scale = new Vector3(1f, 1f, 1f);

		// Resetting the scale keeps the box height and lift below in unscaled local units.
		gameObject.transform.localScale = Vector3.one;

		// The incoming size is replaced; SetResizeBox removes the 40 again. For example, text of
		// 100 by 30 gives a size of (140, 70).
		size.x = m_talkLabel.TotalTextWidth + 40.0f;
		size.y = m_talkLabel.TotalTextHeight + 40.0f;
		float height =  SetBoxSize(size, img_type);
		Bounds bou = NGUIMath.CalculateRelativeWidgetBounds(m_talkLabel.transform);
		
		// wantedPosを元にypos補正を行う
		if( is_puzzle_msg == false ) {
			// Continuing the example, a resizable box returns 90, so pos.y rises by 45 + 20 = 65.
			// Puzzle messages stay at the given position.
			pos.y += height/2.0f + 20.0f;
		}
		gameObject.transform.localPosition = pos;

		float diff_y = 0;
		// Vertical offset of the label inside the box: 0 for resizable, -2 for heal, 10 for the
		// other fixed images. The z of -1100 is applied in every case.
		switch (img_type) {
		case SpeechImgType.RESIZE_ABLE:
			diff_y = 0;
			break;
		case SpeechImgType.HEAL:
			diff_y = -2.0f;
			break;
		default:
			diff_y = 10f;
			break;
		}
		m_talkLabel.transform.localPosition = new Vector3 (0, diff_y, -1100);

		SetIcon (icon);
	}

	//吹き出しの画像の種類を決める
	private SpeechImgType GetBackImgType(BattleSpeechMgr.skill_info info) {
		// Any speak type without a case keeps the resizable background.
		SpeechImgType img_type = SpeechImgType.RESIZE_ABLE;

		switch (info.speakType) {
			case BattleSpeechMgr._speakType.normal_attack:
			case BattleSpeechMgr._speakType.normal_attack_cri:
				img_type = SpeechImgType.ATTACK;
				break;
			case BattleSpeechMgr._speakType.behit_normal_attack:
			case BattleSpeechMgr._speakType.behit_normal_attack_cri:
				img_type = SpeechImgType.HIT;
				break;
			case BattleSpeechMgr._speakType.bubble_evade:
			case BattleSpeechMgr._speakType.hp_recovery:
			case BattleSpeechMgr._speakType.death:
				img_type = SpeechImgType.NORMAL;
				break;
			case BattleSpeechMgr._speakType.skill1:
			case BattleSpeechMgr._speakType.skill2:
				// For skill speech, the skill's own category decides the image. Unknown category
				// values fall to NORMAL.
				BattleSpeechMgr._skillSpeechType skill_type = (BattleSpeechMgr._skillSpeechType)info.skill_speech_type;
				switch (skill_type) {
					case BattleSpeechMgr._skillSpeechType.attack:
					case BattleSpeechMgr._skillSpeechType.debuf:
						img_type = SpeechImgType.ATTACK;
						break;
					case BattleSpeechMgr._skillSpeechType.buf:
						img_type = SpeechImgType.BUF;
						break;
					case BattleSpeechMgr._skillSpeechType.heal:
						img_type = SpeechImgType.HEAL;
						break;
					case BattleSpeechMgr._skillSpeechType.etc:
					default:
						img_type = SpeechImgType.NORMAL;
						break;
				}
				break;
		}

		return img_type;
	}
	/*****************************************************************
    * @brief  初期吹き出しのポジション取得
    * @param  なし
    * @return 吹き出しのポジション
    * ****************************************************************/
	public Vector3 PuzzleDefault(){
	    // Resets the shared defaultVector to y 220 and returns it; DefaultVector below returns a
	    // separate y 310 vector and leaves the field alone.
	    defaultVector = new Vector3(0.0f, 220.0f, -20.0f);
        return defaultVector;
}
	/*****************************************************************
    * @brief  初期吹き出しのポジション取得
    * @param  なし
    * @return 吹き出しのポジション
    * ****************************************************************/
	public Vector3 DefaultVector(){
	    Vector3 vec = new Vector3(0.0f, 310.0f, -20.0f);
        return vec;
}
	//----------------------------------	
	private float SetBoxSize(Vector3 size, SpeechImgType img_type) {
		// The height returned here is the amount SetMessage uses to lift the balloon.
		float height = 1.0f;
		if (img_type == SpeechImgType.RESIZE_ABLE) {
			height = this.SetResizeBox(size);
		}else {
			height = this.SetFixedBox(size, img_type);
		}

		return height;
	}

	private float SetFixedBox(Vector3 size, SpeechImgType img_type) {
		// Restores the sprite to its image's own size first, so a box grown by an earlier message
		// does not carry over.
		this.fixedSprite.MakePixelPerfect();
		// Width grows only when the text plus 65 padding reaches the image width. For example, a
		// 120 wide image with 80 of text becomes 145 wide; the aspect source lets the other side
		// follow.
		if (m_talkLabel.TotalTextWidth + 65f >= fixedSprite.width) {
			this.fixedSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			fixedSprite.width = (int)(m_talkLabel.TotalTextWidth + 65f);
		}
		if (m_talkLabel.TotalTextHeight + 65f >= fixedSprite.height) {
			this.fixedSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			fixedSprite.height = (int)(m_talkLabel.TotalTextHeight + 65f);
		}
		
		// Returns the sprite's local height after any growth.
		return fixedSprite.localSize.y;
	}

	/// <summary>
	/// 伸び縮み可能な吹き出しの位置を指定
	/// </summary>
	/// <returns>higth</returns>
	/// <param name="size">Size.</param>
	private float SetResizeBox(Vector3 size)
	{
		// X and Y are the inner text area; they undo the +40 added in SetMessage and are clamped
		// so short text gives no negative size.
		float X = size.x - 40.0f;
		float Y = size.y - 40.0f;
		
		if( X < 0.0f ) X = 0.0f;
		if( Y < 0.0f ) Y = 0.0f;
		
		// Edge centers sit half the inner size plus 10 from the middle. For example, (140, 70)
		// gives X 100, Y 30, posX 60, posY 25.
		float posX = X * 0.5f + 10.0f;
		float posY = Y * 0.5f + 10.0f;
		
		// The int casts below truncate, so a scale_rate that gives fractions loses them.
		Vector3 kOutLine = new Vector3( kOutline_width * scale_rate, kOutline_height * scale_rate, 1.0f );
		
		// 左上位置設定
		m_backSprite[ (int)BackSlice.LEFTUP ].width = (int)kOutLine.x;
		m_backSprite[ (int)BackSlice.LEFTUP ].height = (int)kOutLine.y;
		m_backSprite[ (int)BackSlice.LEFTUP ].gameObject.transform.localPosition = new Vector3( -posX, posY, -1 );
		
		// 上位置設定
		m_backSprite[ (int)BackSlice.CENTERUP ].width = (int)( X * scale_rate ) + 16;	//実画素数にMarginを指定している
		m_backSprite[ (int)BackSlice.CENTERUP ].height = (int)( kOutline_height * scale_rate );
		m_backSprite[ (int)BackSlice.CENTERUP ].gameObject.transform.localPosition = new Vector3( 0.0f, posY, -1 );
		
		// 右上設定
		m_backSprite[ (int)BackSlice.RIGHTUP ].width = (int)kOutLine.x;
		m_backSprite[ (int)BackSlice.RIGHTUP ].height = (int)kOutLine.y;
		m_backSprite[ (int)BackSlice.RIGHTUP ].gameObject.transform.localPosition = new Vector3( posX, posY, -1 );
		
		// 左中位置設定
		m_backSprite[ (int)BackSlice.LEFTMIDDLE ].width = (int)( kOutline_width * scale_rate );
		m_backSprite[ (int)BackSlice.LEFTMIDDLE ].height = (int)( Y * scale_rate ) + 16;
		m_backSprite[ (int)BackSlice.LEFTMIDDLE ].gameObject.transform.localPosition = new Vector3( -posX, 0.0f, -1);
		
		// 真ん中位置
		m_backSprite[ (int)BackSlice.CENTERMIDDLE ].width = (int)( X * scale_rate ) + 16;
		m_backSprite[ (int)BackSlice.CENTERMIDDLE ].height = (int)( Y * scale_rate ) + 16;
		
		// 右中位置
		m_backSprite[ (int)BackSlice.RIGHTMIDDLE ].width = (int)( kOutline_width * scale_rate );
		m_backSprite[ (int)BackSlice.RIGHTMIDDLE ].height = (int)(Y * scale_rate) + 16;
		m_backSprite[ (int)BackSlice.RIGHTMIDDLE ].gameObject.transform.localPosition = new Vector3( posX, 0.0f, -1 );
		
		// 左下位置
		m_backSprite[ (int)BackSlice.LEFTDOWN ].width = (int)kOutLine.x;
		m_backSprite[ (int)BackSlice.LEFTDOWN ].height = (int)kOutLine.y;
		m_backSprite[ (int)BackSlice.LEFTDOWN ].gameObject.transform.localPosition = new Vector3( -posX, -posY, -1 );
		
		// 下位置
		m_backSprite[ (int)BackSlice.CENTERDOWN ].width = (int)(X * scale_rate) + 16;
		m_backSprite[ (int)BackSlice.CENTERDOWN ].height = (int)(kOutline_height * scale_rate);
		m_backSprite[ (int)BackSlice.CENTERDOWN ].gameObject.transform.localPosition = new Vector3( 0.0f, -posY, -1 );
		
		// 右下位置
		m_backSprite[ (int)BackSlice.RIGHTDOWN ].width = (int)kOutLine.x;
		m_backSprite[ (int)BackSlice.RIGHTDOWN ].height = (int)kOutLine.y;
		m_backSprite[ (int)BackSlice.RIGHTDOWN ].gameObject.transform.localPosition = new Vector3( posX, -posY, -1 );
		
		// 矢印位置
		m_backSprite[ (int)BackSlice.ARROW ].width = (int)kOutLine.x;
		m_backSprite[ (int)BackSlice.ARROW ].height = (int)kOutLine.y;
		// In the example the arrow sits at y -(25 - 7.2 + 20) = -37.8, with z -2 to draw it in
		// front of the slices at -1.
		m_backSprite[ (int)BackSlice.ARROW ].gameObject.transform.localPosition = new Vector3( 0.0f, -(posY + arrow_offy + kOutline_height), -2 );
		
		// Y位置
		return size.y + kOutline_height;
	}
	//------------------------------ 
	/*****************************************************************
    * @brief  吹き出しにつける画像
    * @param  アイコンタイプ
    * @return なし
    * ****************************************************************/
	private void SetIcon(_icon icon) {
		// A null icon hides the icon's parent object. Otherwise the sprite is loaded from
		// Resources by name, and scale and position go to the parent, not the sprite.
		if( icon != null ) {
			Debug.Log(sprite.sprite);
			sprite.sprite = Resources.Load( icon.sprite_name, typeof( Sprite ) )as Sprite ;
			sprite.transform.parent.transform.localScale = icon.localscale;
			sprite.transform.parent.transform.localPosition = icon.pos;
			sprite.transform.parent.gameObject.SetActive(true);
		}
		else {
			sprite.transform.parent.gameObject.SetActive(false);
		}
	}

	void OnDestroy () {
		// Destroy on a component field removes only that component. On background and
		// fixedBackground, which are GameObjects, it removes the whole object.
		if (m_talkLabel != null) {
			Destroy (m_talkLabel);
			m_talkLabel = null;
		}

		if (background != null) {
			Destroy (background);
			background = null;
		}

		if (fixedBackground != null) {
			Destroy (fixedBackground);
			fixedBackground = null;
		}
		if (sprite != null) {
			Destroy(sprite);
			sprite = null;
		}

		if (fixedSprite != null) {
			Destroy(fixedSprite);
			fixedSprite = null;
		}

		// Each entry of m_backSprite is destroyed and cleared, so the array must be assigned.
		for(int i = 0;i < m_backSprite.Length;i++){
			Destroy(m_backSprite[i]);
			m_backSprite[i] = null;
		}
	}
}
