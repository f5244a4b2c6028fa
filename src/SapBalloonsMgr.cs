/*
 * Timed speech balloon. SetText activates it, positions it, sizes the background by message type
 * and sets the icon. It then pops the balloon in with a 0.1-second scale tween from zero. Update
 * counts m_remainTime down and deactivates the object once the time runs out. HideText sets the
 * timer to 0 so the next Update closes the balloon.
 */
using UnityEngine;

public class SapBalloonsMgr : MonoBehaviour
{
	public EffectManager m_talkLabel;
	public float x;
	public float y;

	/// <summary>
	/// Above 0 the balloon is showing. Between -10 and 0 it closes on the next Update, and -10
	/// means idle with nothing to close.
	/// </summary>
	private float m_remainTime = -10f;
	public Vector3 m_myPos;
	
	public UISprite	m_iconSprite;
	public UIAtlas[] m_atlases;

	public GameObject background;
	public Vector3[] m_msg_size;
	
	public class _icon
	{
		public Vector3 pos;
		public Vector3 localscale;
		public int atlas_num;
		public string sprite_name;
	}
	
	public SpriteRenderer sprite;
	
	void Start(){

	}
	
	// Update is called once per frame
	void Update()
	{
		if (m_remainTime>0)
		{
			m_remainTime -= Time.deltaTime;
		}
		else if (m_remainTime<=0 && m_remainTime>-10f)
		{
			m_remainTime = -10f;
			gameObject.SetActive(false);
		}
	}
	
	private void MakeSize()
	{
	}
	
	private void MakeSize(TimeTextMgr.eMessageType type)
	{
		// The size entry is used only when the type is within both the array and the enum range;
		// otherwise the background keeps its previous scale.
		if ((int)type < m_msg_size.Length && (int)type<(int)TimeTextMgr.eMessageType.eMessageTypeMax){
			background.transform.localScale = m_msg_size[(int)type];
		}
		else
		{
			Debug.Log("SapBalloonsMgr.cs : MakeSize() Warning");
		}
	}
	
	public void HideText()
	{
		m_remainTime = 0;
	}

	public Vector3 DefaultVector()
	{
		Vector3 pos = new Vector3(0, 150, -1500);
		return pos;
	}
	
	public bool IsRemain(){		
		return m_remainTime > 0 ? true : false;
	}
	
	public string GetText(){
		
		if (IsRemain()){
			return m_talkLabel.Text;
		}
		
		return string.Empty;
	}

	public void SetText(string text, Vector3 pos, float remain_time, _icon icon, TimeTextMgr.eMessageType type){

		gameObject.SetActive(true);
		m_remainTime = remain_time;
		gameObject.transform.localPosition = pos;
		Debug.Log("SetText -------------------"+text);
		if (text!=null)
		{
			m_talkLabel.Text = text;
		}
		else
		{
			m_talkLabel.Text = string.Empty;
		}
		
		MakeSize(type);
		
		m_myPos = pos;
		Vector3 vSize = background.transform.localScale;
		// Raised by half the background's y scale, so a height of 80 places it 40 above pos.
		gameObject.transform.localPosition = new Vector3(pos.x, pos.y + vSize.y/2f, pos.z);
		
		// 0 부터 크기 변경 연출
		gameObject.transform.localScale = new Vector3(0, 0, 0);
		
		background.layer = (int)Layers.Target_A;
		m_talkLabel.gameObject.layer = (int)Layers.Target_A;
		
		m_talkLabel.transform.localPosition = new Vector3(0,0,-5);
		
		SetIcon(icon);

		iTween.ScaleTo(gameObject, iTween.Hash("scale",Vector3.one,"time",0.1f,"islocal", true));
	}

	/// <summary>
	/// Replaces the text and timer in place, without reactivating or re-tweening. The no-argument
	/// MakeSize does nothing, so the background keeps its size, and the position is rebuilt from
	/// the m_myPos stored by SetText.
	/// </summary>
	public void PushText(string text, float remain_time){
		m_remainTime = remain_time;
		m_talkLabel.m_max_width = 0;
		m_talkLabel.Text = text;
		MakeSize();
		Vector3 vSize = background.transform.localScale;
		gameObject.transform.localPosition = new Vector3(m_myPos.x, m_myPos.y + vSize.y/2f, m_myPos.z);
	}
	
	private void SetIcon(_icon icon){
		// A null icon hides the icon's parent object. Otherwise the sprite is loaded from
		// Resources by name and placed with the icon's scale and position.
		if (icon != null)
		{
			Debug.Log(sprite.sprite);
			sprite.sprite = (Sprite)Resources.Load(icon.sprite_name, typeof(Sprite));
			
			sprite.transform.parent.transform.localScale = icon.localscale;
			sprite.transform.parent.transform.localPosition = icon.pos;
			
			sprite.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			sprite.transform.parent.gameObject.SetActive(false);
		}
	}
}
