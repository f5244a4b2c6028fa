/*
 * Runs a short countdown for a floor panel and plays a dungeon-clear effect. Init_Dugeon_Ani arms
 * a 2.5-second countdown. Update runs it down each frame and passes the time left to
 * FloorPanelHide. ClearAni darkens the screen, shows clear_obj and spawns victory effects, and
 * ClearAniEnd undoes both. Awake hides clear_obj, Start sets its clip to play once at double
 * speed, and it is destroyed with this component.
 */
using UnityEngine;

public class DungeonAniMgr : MonoBehaviour {
	public GameObject clear_obj;
	private float scene_start_time;
	private bool start_ani;
	private float scene_play_time = 2.5f;

	// Use this for initialization

	void Awake() {
		clear_obj.SetActive(false);
	}	

	void OnDestroy()
	{
		if( null != clear_obj )
		{
			Destroy( clear_obj );
			clear_obj = null;
		}
	}
	void Start () {
		clear_obj.GetComponent<SmoothMoves.BoneAnimation>().wrapMode = WrapMode.Once;
		clear_obj.GetComponent<SmoothMoves.BoneAnimation>()["clear"].speed = 2f;
	}

	public void Init_Dugeon_Ani(int floor)
	{
		start_ani = true;
		// Calling this again resets the countdown to the full scene_play_time, even if a previous
		// countdown is still running.
		scene_start_time = scene_play_time;
		clear_obj.SetActive(false);
	}

	void Update () {

		if(start_ani)
		{
			// The last decrement can push the time below zero; FloorPanelHide clamps that, and the
			// next frame ends the countdown.
			if(scene_start_time <= 0)
			{
				start_ani = false;
			}
			else
			{
				scene_start_time -= Time.deltaTime;
				FloorPanelHide(scene_start_time);
			}
		}
	}

	public float GetClearAniTime()
	{
		// Returns (clip length + 1) / speed in seconds, so a 3-second clip at the speed 2 set in
		// Start gives 2 seconds.
		float wait_time = clear_obj.GetComponent<SmoothMoves.BoneAnimation>()["clear"].length;
		wait_time++;
		wait_time /= clear_obj.GetComponent<SmoothMoves.BoneAnimation>()["clear"].speed;
		return wait_time;
	}

	public void EnterDungeonAniEnd()
	{
	}

	public void FloorPanelHide(float scene_start_time)
	{
		Color32 floor_color_32 = (Color32)Color.white;
		Color32 floortext_color_32 = (Color32)Color.yellow;

		if(scene_start_time < 0) scene_start_time = 0;

		// Alpha only falls during the final second: 0.5 seconds left gives 0.5 * 255 = 127 after
		// the byte cast.
		if(scene_start_time <= 1.0f)
		{
			floor_color_32.a = (byte)(scene_start_time * 255);
			floortext_color_32.a = (byte)(scene_start_time * 255);
		}
	}

	void ClearAni()
	{
		NewBattleManager.Instance.ScreenFade(0.2f,new Color(0,0,0,0.7f));
		clear_obj.GetComponent<SkinnedMeshRenderer>().enabled = false;
		clear_obj.SetActive(true);

		P3EffectManager.Instance.AddEffect("ui_victory_j", 0f, NewBattleManager.Instance.GlobalEffectRoot_Center.transform, Vector3.zero, 0f, EffectRenderType.CenterScreen);
		
		// The integer overload of Random.Range excludes its maximum, so each pop lands at x in
		// -200..199 and y in 0..299.
		float xpos = UnityEngine.Random.Range(-200,200);
		float ypos = UnityEngine.Random.Range(0,300);
		Vector3 pos = new Vector3(xpos, ypos, -200);
		P3EffectManager.Instance.AddEffect("ui_victory_pop", 0f, NewBattleManager.Instance.GlobalEffectRoot_Center.transform, pos, 0f, EffectRenderType.CenterScreen);
		
		xpos = UnityEngine.Random.Range(-200,200);
		ypos = UnityEngine.Random.Range(0,300);
		pos = new Vector3(xpos, ypos, -200);
		P3EffectManager.Instance.AddEffect("ui_victory_pop", 0f, NewBattleManager.Instance.GlobalEffectRoot_Center.transform, pos, 0f, EffectRenderType.CenterScreen);
		
		xpos = UnityEngine.Random.Range(-200,200);
		ypos = UnityEngine.Random.Range(0,300);
		pos = new Vector3(xpos, ypos, -200);
		P3EffectManager.Instance.AddEffect("ui_victory_pop", 0f, NewBattleManager.Instance.GlobalEffectRoot_Center.transform, pos, 0f, EffectRenderType.CenterScreen);
	}
	void ClearAniEnd()
	{
		NewBattleManager.Instance.ScreenFade(0.2f,new Color(0,0,0,0.0f));
		clear_obj.SetActive(false);
	}
}
