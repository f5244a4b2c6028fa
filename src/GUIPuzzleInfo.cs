/*
 * Draws a draggable debug window with Unity's immediate-mode GUI, showing a checkbox per eShowType
 * value and three values from BattleNetworkLogic. The component switches itself off in Awake
 * unless P3GlobalDatas.bPuzzleTest is true. Each OnGUI pass draws the window; when a checkbox
 * changes, ProcessWindow routes the new value either to a puzzlelogic test method or to SetActive
 * on one of the five assigned objects. The window collapses to its title bar, and its dragged
 * position is kept for both sizes.
 */
using UnityEngine;

public class GUIPuzzleInfo : MonoBehaviour
{
	
	/// <summary>
	/// Order sets each checkbox's array index and row; ShowTypeMax is the count, 17.
	/// </summary>
	private enum eShowType
	{
		Break,
		Monster,
		Item,
		Element,
		Door,
		Character,
		AllBlock,
		Decoration,
		Background,
		TopUI,
		BottomUI,
		AllUI,
		BattleManager,
		PuzzleController,
		StageController,
		PuzzleCamera,
		BattleCamera,
		
		ShowTypeMax
	}
	
	
	private const int toggle_max = (int)(eShowType.ShowTypeMax);
	
	public GameObject battlemanager; 
	public GameObject puzzlecontroller;
	public GameObject stagecontroller;
	public GameObject battlecamera;
	public GameObject puzzlecamera;
	
	/// <summary>
	/// True while the window is expanded; the title-bar toggle flips it.
	/// </summary>
	bool Toggle = true;
	Rect lastPosition =  new Rect(250f, 440f, 0f, 0f);
	/// <summary>
	/// Both rectangles share a position and differ in height only: 425 fits 17 checkbox rows plus
	/// three info lines, 25 fits the title alone.
	/// </summary>
	Rect windowRect = new Rect(250f, 440f, 200f, 425f); 
	Rect windowRect2 = new Rect(250f, 440f, 200f, 25f); 
	
	bool[] toggle_array = new bool[(int)toggle_max];
	string[] toggle_string = new string[(int)toggle_max];
		
	void Awake()
	{
		// Deactivating here keeps Start and OnGUI from running unless bPuzzleTest is true.
		if(P3GlobalDatas.bPuzzleTest == false)
		{
			gameObject.SetActive(false);	
		}
	}

	void Start()
	{		
		toggle_string[(int)eShowType.Break] = "Show Break Object";
		toggle_string[(int)eShowType.Monster] = "Show Monster Object";
		toggle_string[(int)eShowType.Item] = "Show Item Object";
		toggle_string[(int)eShowType.Element] = "Show Element Object";
		toggle_string[(int)eShowType.Door] = "Show Door Object";
		toggle_string[(int)eShowType.Character] = "Show Character Object";		
		
		toggle_string[(int)eShowType.AllBlock] = "Toggle All Block";
				
		
		toggle_string[(int)eShowType.Decoration] = "Show Decorations";		
		toggle_string[(int)eShowType.Background] = "Show Background";
		
		toggle_string[(int)eShowType.TopUI] = "Show Top UI";
		toggle_string[(int)eShowType.BottomUI] = "Show Bottom UI";
		toggle_string[(int)eShowType.AllUI] = "Toggle All UI";
		
		toggle_string[(int)eShowType.BattleManager] = "On BattleManager";
		toggle_string[(int)eShowType.PuzzleController] = "On PuzzleController";
		toggle_string[(int)eShowType.StageController] = "On StageController";
		toggle_string[(int)eShowType.PuzzleCamera] = "On PuzzleCamera";
		toggle_string[(int)eShowType.BattleCamera] = "On BattleCamera";

		// All checkboxes start ticked, so a user's first click on any of them sends false.
		for(int i=0; i<toggle_max; i++)
		{
			toggle_array[i] = true;	
		}
	}
	
	
	
	/// <summary>
	/// Copies the position GUI.Window returned after a drag into both rectangles, so the window
	/// stays put when collapsed or expanded.
	/// </summary>
	void UpdatePosition(Rect rect)
	{
		windowRect.x = rect.x;
		windowRect.y = rect.y;
		
		windowRect2.x = rect.x;
		windowRect2.y = rect.y;
	}

	void OnGUI() 
	{ 
		
		// Both sizes use window id 15, so Unity treats them as the same window.
		if(Toggle == true)
			lastPosition = GUI.Window(15, windowRect, DoMyWindow, string.Empty);
		else
			lastPosition = GUI.Window(15, windowRect2, DoMyWindow, string.Empty);
		
		UpdatePosition(lastPosition);		
	} 
	
	void DoMyWindow(int windowID) 
	{ 
		GUI.Label (new Rect (69, -1, 300, 20), "PuzzleInfo");
		 		
		Toggle = GUI.Toggle (new Rect(165,0,300,20), Toggle, Toggle == true ? "▲" : "▼");
		
		if(Toggle == true)
		{		
			for(int i=0; i<toggle_max; i++)
			{
				// Holding the value from before drawing lets a change be seen in this pass, so
				// ProcessWindow runs once per click rather than every frame.
				bool current = toggle_array[i];
				// Row i sits at y = 20 + 20i, so the 17 rows span 20 to 340.
				toggle_array[i] = GUI.Toggle (new Rect(10, 20 + i*20, 300, 20), toggle_array[i], toggle_string[i]);
				
				if(current != toggle_array[i])
				{
					ProcessWindow(i, toggle_array[i]);					
				}
			}
			
			// Info lines continue below the last checkbox, at y 360, 380 and 400.
			int draw_counter = (int)toggle_max;
			GUI.Label (new Rect (10, 20 + draw_counter*20 , 300, 20), "camera x : " + BattleNetworkLogic.Instance.camera_x);
			draw_counter++;
			GUI.Label (new Rect (10, 20 + draw_counter*20 , 300, 20), "MapFormIndex : " + BattleNetworkLogic.Instance.MapFormIndex);
			draw_counter++;
			GUI.Label (new Rect (10, 20 + draw_counter*20 , 300, 20), "MapFormDirectionIndex : " + BattleNetworkLogic.Instance.MapFormDirectionIndex);
		}
		
		// The whole window area acts as the drag handle.
		GUI.DragWindow(new Rect(0, 0, 10000, 10000)); 
	} 		
	
	/// <summary>
	/// The new checkbox value is passed unchanged to the matching handler; for the five object
	/// toggles it becomes the SetActive argument.
	/// </summary>
	private void ProcessWindow(int index, bool val)
	{
		switch(index)
		{
		case (int)eShowType.Break:
			HideBreakBlock(val);
			break;
			
		case (int)eShowType.Monster:
			HideMonsterBlock(val);
			break;
			
		case (int)eShowType.Item:
			HideItemBlock(val);
			break;
			
		case (int)eShowType.Element:
			HideElementBlock(val);
			break;
			
		case (int)eShowType.Door:
			HideDoorBlock(val);
			break;
			
		case (int)eShowType.Character:
			HideCharacterBlock(val);
			break;
			
		case (int)eShowType.AllBlock:
			HideAllBlock(val);
			break;
			
		case (int)eShowType.Decoration:
			HideDecoration(val);
			break;
			
		case (int)eShowType.Background:
			HideBackground(val);
			break;
			
		case (int)eShowType.TopUI:
			HideTopUI(val);
			break;
			
		case (int)eShowType.BottomUI:
			HideBottomUI(val);
			break;
			
		case (int)eShowType.AllUI:
			HideAllUI(val);
			break;
			
		case (int)eShowType.BattleManager:
			OffBattleManager(val);
			break;
			
		case (int)eShowType.PuzzleController:
			OffPuzzleControll(val);
			break;
			
		case (int)eShowType.StageController:
			OffStageControll(val);
			break;
			
		case (int)eShowType.BattleCamera:
			OffBattleCamera(val);
			break;
			
		case (int)eShowType.PuzzleCamera:
			OffPuzzleCamera(val);
			break;
		}
	}
	
	private void HideBreakBlock(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideBreakBlockOnTest(val);
	}
	
	private void HideMonsterBlock(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideMonsterBlockOnTest(val);
	}	
	
	private void HideCharacterBlock(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideCharacterBlockOnTest(val);
	}
	
	private void HideItemBlock(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideItemBlockOnTest(val);
	}
	
	private void HideElementBlock(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideElementBlockOnTest(val);
	}
	
	private void HideDoorBlock(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideDoorBlockOnTest(val);
	}
	
	private void HideAllBlock(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideAllBlockOnTest(val);
	}
	
	private void HideDecoration(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideDecorationOnTest(val);
	}	
	
	private void HideBackground(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideBackgroundOnTest(val);
	}
	
	private void HideTopUI(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideTopUIOnTest(val);
	}	
	
	private void HideBottomUI(bool val)
	{
		P3GlobalBattleDatas._puzzlelogic.HideBottomUIOnTest(val);
	}
	
	/// <summary>
	/// Writes the TopUI and BottomUI entries so their checkboxes show the new value; because the
	/// stored value then matches on the next pass, their own ProcessWindow cases do not fire again.
	/// </summary>
	private void HideAllUI(bool val)
	{
		toggle_array[(int)eShowType.TopUI] = val;
		toggle_array[(int)eShowType.BottomUI] = val;
		
		HideTopUI(val);
		HideBottomUI(val);
	}
	
	/// <summary>
	/// Ticked activates the assigned object and unticked deactivates it; the same holds for the
	/// four handlers below.
	/// </summary>
	private void OffBattleManager(bool val)
	{
		battlemanager.SetActive(val);
	}
	
	private void OffPuzzleControll(bool val)
	{
		puzzlecontroller.SetActive(val);
	}
	
	private void OffStageControll(bool val)
	{
		stagecontroller.SetActive(val);
	}
	
	private void OffBattleCamera(bool val)
	{
		battlecamera.SetActive(val);	
	}
	
	private void OffPuzzleCamera(bool val)
	{
		puzzlecamera.SetActive(val);
	}
		
} 
