/*
 * Runs queued stage presentation actions one at a time. Callers enqueue items through AddAction.
 * Update dequeues the next item only while isRunning is false, starts its tween, message or
 * effect, and keeps isRunning set until actionComplete clears it. That happens directly, after an
 * Invoke delay, or as an iTween oncomplete callback sent to this object. An item whose case never
 * reaches actionComplete holds the queue until CloseMessage is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stage parametas.
/// </summary>
public class StageParametas {
	/// <summary>
	/// Seconds used for Invoke delays and tween durations, depending on the state.
	/// </summary>
	public float time;
	/// <summary>
	/// start_per and end_per are the from and to values of the ExpUp value tween.
	/// </summary>
	public float start_per;
	public float end_per;
	/// <summary>
	/// For ExpUp, true lets the queue move on as soon as the tween starts instead of waiting for it
	/// to end.
	/// </summary>
	public bool oncomplete;
	public int value;
}

/// <summary>
/// Stage view item.
/// </summary>
public class StageViewItem{
	public StageViewItemState State;
	public int Count;
	public GameObject ActionObject;
	public int Row;

	public StageParametas Param;

	/// <summary>
	/// Receives the SendMessage or onupdate calls; several cases do nothing when it is null.
	/// </summary>
	public GameObject _targetObject;
	public string _targetFunc;
}

/// <summary>
/// Stage view.
/// </summary>
public class StageView : MonoBehaviour
{
	Queue<StageViewItem> actionQueue = new Queue<StageViewItem> ();

	/// <summary>
	/// Set when an item is dequeued and cleared only by actionComplete; this is what keeps items
	/// from overlapping.
	/// </summary>
	bool isRunning = false;

	StageViewItem item;

	/// <summary>
	/// Created on the first WaitSkillName and reused afterwards, so later skills only swap the icon
	/// and replay the particles.
	/// </summary>
	GameObject skillIconObject;


	#region Monobehavior

	void Start ()
	{
	}

	void Update ()
	{
		if (isRunning == false && actionQueue.Count > 0) 
		{
			// At most one item starts per frame, and only after the previous one has completed.
			item = actionQueue.Dequeue ();
			Debug.Log (item.State.ToString ());
			isRunning = true;

			switch (item.State) 
			{
			case StageViewItemState.ShowExp:
				
				// @ custom script have null target ==> ex) priest's CancelHeal
				if (item._targetObject != null) 
				{
					item._targetObject.SendMessage (item._targetFunc, SendMessageOptions.DontRequireReceiver);
					// Waits Param.time seconds before releasing the queue, so Param must be set
					// for this state; with a null target the queue is released at once.
					Invoke ("actionComplete", item.Param.time);
				}
				else 
				{
					actionComplete ();
				}
				break;
				
			case StageViewItemState.ShowExp_LevelUp:
				
				// @ custom script have null target ==> ex) priest's CancelHeal
				if (item._targetObject != null) 
				{
					item._targetObject.SendMessage (item._targetFunc, SendMessageOptions.DontRequireReceiver);
				}
				// Nothing here calls actionComplete, so the queue waits for CloseMessage or
				// another completion call.
				break;
				
			case StageViewItemState.LevelUp:

				if(item.ActionObject != null)
				{
					iTween.PunchScale (item.ActionObject, iTween.Hash ("time", item.Param.time, "amount", new Vector3 (50, 50, 50), "oncomplete", "actionComplete", "oncompletetarget", this.gameObject));
				}
				break;
				
			case StageViewItemState.ExpUp:
				
				// priest is not cancel heal skill
				if (item._targetObject != null) 
				{
					if (item.Param.oncomplete) 
					{
						// The tween drives the target's onupdate method, but the queue is released
						// immediately, so later items run while the bar is still animating.
						iTween.ValueTo (item.ActionObject, iTween.Hash ("from", item.Param.start_per, "to", item.Param.end_per, "time", item.Param.time, "onupdate", item._targetFunc, "onupdatetarget", item._targetObject));
						actionComplete ();
					} 
					else 
					{
						iTween.ValueTo (item.ActionObject, iTween.Hash ("from", item.Param.start_per, "to", item.Param.end_per, "time", item.Param.time, "onupdate", item._targetFunc, "onupdatetarget", item._targetObject, "oncomplete", "actionComplete", "oncompletetarget", this.gameObject));
					}
				}
				break;
				
			case StageViewItemState.AppearExp:
				
				if (item._targetObject != null) 
				{
					iTween.ScaleTo (item._targetObject, iTween.Hash (
						"time",0.1f,
						"scale", new Vector3 (1, 1, 1),
						"easeType", "easeOutBounce",
						"islocal", true,
						"oncomplete", "actionComplete", "oncompletetarget",this.gameObject
						));
				}

				
				break;
				
			case StageViewItemState.ShowSkillName:
				if (item._targetObject != null) 
				{
					// Change 'Move To'
					iTween.MoveTo (item.ActionObject, iTween.Hash (
						"x",0,
						"y",250,
						"z",-200,
						"easyType","easeInExpo",
						"isLocal",true,
						"time",0.25f,
						"oncomplete","actionComplete","oncompletetarget",this.gameObject
					));
				}
				break;
				
			case StageViewItemState.OutSkillName:
				if (item._targetObject != null) 
				{
					iTween.MoveTo (item.ActionObject, iTween.Hash (
						"x",-600,
						"y",250,
						"z",-200,
						"easyType","easeOutExpo",
						"isLocal",true,
						"time",0.25f,
						"oncomplete","actionComplete","oncompletetarget",this.gameObject
					));
				}
				break;
				
			case StageViewItemState.WaitSkillName:
				if (item._targetObject != null) 
				{
					if(!skillIconObject)
					{
						skillIconObject = Util.AddPrefabsObject ("fx_new/skill_use", item.ActionObject.transform, new Vector3(item.ActionObject.transform.position.x,
						                                                                                                      item.ActionObject.transform.position.y + 80,
						                                                                                                      -100), item.ActionObject.transform.localScale);
						skillIconObject.GetComponent<TextureChangerForSkillUse>().SetSkillIcon(P3String.GetSkillIconFileName(item.Param.value));
						skillIconObject.GetComponent<ParticleSystem>().Play();
					}
					else
					{
						skillIconObject.GetComponent<TextureChangerForSkillUse>().SetSkillIcon(P3String.GetSkillIconFileName(item.Param.value));
						skillIconObject.GetComponent<ParticleSystem>().Play();
					}
					Debug.Log ("########### Skill Icon FileName : " + P3String.GetSkillIconFileName(item.Param.value) + "#####################");
					
					iTween.ScaleTo (item._targetObject, iTween.Hash (
						"time",item.Param.time,
						"scale", new Vector3 (1, 1, 1),
						"easeType", "easeOutBounce",
						"islocal", true,
						"oncomplete", "actionComplete", "oncompletetarget",this.gameObject
					));
				}
				break;
				
			case StageViewItemState.HideSkillName:
				
				if (item._targetObject != null) 
				{
					// Parks the skill name object to the right at the same local y and z that the
					// move tweens use.
					item._targetObject.transform.localPosition = new Vector3 (600f, 250f, -200f);
					
					skillIconObject.GetComponent<ParticleSystem>().Stop();
					
					actionComplete ();
				}
				break;

			case StageViewItemState.SetActivePuzzleUI:

				// Switches to the puzzle and releases the queue in the same frame.
				P3GlobalBattleDatas._puzzlelogic.GoToPuzzle();
				actionComplete ();

				break;
			default:
				Debug.Log ("StageView: " + item.State.ToString ());
				break;
			}
		}
	}
	#endregion
	

	/// <summary>
	/// Lets outside code release an item that waits for a user action, such as ShowExp_LevelUp.
	/// </summary>
	public void CloseMessage () {
		actionComplete ();
	}

	void actionComplete () {
		isRunning = false;
	}

	/// <summary>
	/// Adds the action.
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="actionObject">Action object.</param>
	public void AddAction (StageViewItemState state, GameObject actionObject) {
		// Leaves the target and parameters null, which suits only states that skip their work on a
		// null target or never read Param.
		AddAction (state, actionObject, null, null, null);
	}
	
	/// <summary>
	/// Adds the action.
	/// </summary>
	public void AddAction (StageViewItemState state, GameObject actionObject, string targetFunc, GameObject targetObj, StageParametas param) {
		StageViewItem item = new StageViewItem ();
		item.State = state;
		item.ActionObject = actionObject;
		item._targetFunc = targetFunc;
		item._targetObject = targetObj;
		item.Param = param;
		
		actionQueue.Enqueue (item);
	}

	/// <summary>
	/// Determines whether this instance is running.
	/// </summary>
	/// <returns><c>true</c> if this instance is running; otherwise, <c>false</c>.</returns>
	public bool IsRunning () {
		// Counts only waiting items and not the one being played, so this can return false while
		// an action is still running.
		return (actionQueue.Count > 0) ? true : false;
	}

}
