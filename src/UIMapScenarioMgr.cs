/*
 * Shows the scenario replay entry for one floor and plays that floor's scenarios when its buttons
 * are clicked. Init must run first: it resets the per-floor state, looks the floor up in the
 * dungeon table, builds the scenario names and unlock flags, and then shows or hides each button.
 * The two click handlers read only the names and flags that Init stored, so they do nothing until
 * Init has run.
 */
using UnityEngine;

//----------------------------------------------------------------------
public class UIMapScenarioMgr : MonoBehaviour
{
    //----------------------------------------------------------------------

    // inspector
    public int iFloorIndex;
    public UILabel labelScenarioIndex;
    public UILabel labelScenarioName;
    public GameObject goButton01;
    public UILabel labelButton01;
    public GameObject goButton02;
    public UILabel labelButton02;

    /// <summary>
    /// Dungeon table row for iFloorIndex; it stays null when the table has no row for that floor.
    /// </summary>
    P3TIDungeon _tiDungeon = null;

    string _strScenarioName1 = null;
    string _strScenarioName2 = null;

    /// <summary>
    /// Unlock flags. They default to true, so a scenario that no progress rule checks, such as
    /// floor 0's single "#0", is clickable as soon as its button is shown.
    /// </summary>
    bool _bScenario1 = true;
    bool _bScenario2 = true;

    //----------------------------------------------------------------------
    public void OnClicked_Button01()
    {
        // The same checks that decided the button's state run again here, so a click with no name
        // or a locked scenario does nothing.
        if( _strScenarioName1 != null && _bScenario1 == true )
        {
            P3AdvEngineMgr.Instance.PlayScenario( _strScenarioName1, null, null );
        }
    }

    //----------------------------------------------------------------------
    public void OnClicked_Button02()
    {
        if( _strScenarioName2 != null && _bScenario2 == true )
        {
            P3AdvEngineMgr.Instance.PlayScenario( _strScenarioName2, null, null );
        }
    }

    //----------------------------------------------------------------------
    void Reset()
    {
        // Unity also calls Reset in the editor when the component is added or reset. Init calls it
        // so that nothing from the previously shown floor is carried over.
        iFloorIndex = 0;
        _tiDungeon = null;

        _strScenarioName1 = null;
        _strScenarioName2 = null;

        _bScenario1 = true;
        _bScenario2 = true;
    }

    //----------------------------------------------------------------------
    public void Init( int iFloorIndex )
    {
        Reset();

        this.iFloorIndex = iFloorIndex;
        _tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData( eTableType.Dungeon, iFloorIndex );

        if( _tiDungeon != null )
        {
            labelScenarioIndex.text = string.Format( Util.NSL( "시나리오 {0}" ), iFloorIndex );
            labelScenarioName.text = _tiDungeon.NSL_scenario_name();

            _strScenarioName1 = string.Format( "#{0}-1", iFloorIndex );
            // The part-1 scenario unlocks once the saved progress reaches this floor. For example,
            // floor 3 with iLastScenarioPrologue 3 enables "#3-1", and with 2 it leaves the button
            // visible but disabled.
            _bScenario1 = P3GameMgr.Instance.iLastScenarioPrologue >= iFloorIndex;
            labelButton01.text = Util.NSL( "전편s" );

            _strScenarioName2 = string.Format( "#{0}-2", iFloorIndex );
            _bScenario2 = P3GameMgr.Instance.iLastScenarioEpilogue >= iFloorIndex;
            labelButton02.text = Util.NSL( "후편s" );            
        }
        else
        {
            // With no table row, only floor 0 gets content: a single "#0" scenario on button 1.
            // Any other floor leaves both names null, so both buttons are hidden below.
            switch(iFloorIndex)
            {
                case 0:
                    {
                        labelScenarioIndex.text = string.Format( Util.NSL( "시나리오 {0}" ), iFloorIndex );
                        labelScenarioName.text = Util.NSL( "프롤로그" );

                        _strScenarioName1 = string.Format( "#{0}", iFloorIndex );
                        labelButton01.text = Util.NSL( "재생" );

                        _strScenarioName2 = null;
                    }
                    break;

                default:
                    {
                        _strScenarioName1 = null;
                        _strScenarioName2 = null;
                    }
                    break;
            }
        }

        // A button is shown only if its name exists and the adventure engine actually has scenario
        // data under that name. isEnabled then separates a visible but locked button from a
        // playable one.
        if( _strScenarioName1 != null &&
            P3AdvEngineMgr.Instance.advEngine.DataManager.FindScenarioData( _strScenarioName1 ) != null )
        {
            if( goButton01.activeSelf == false )
                goButton01.SetActive( true );

            goButton01.GetComponent<UIButton>().isEnabled = _bScenario1;
        }
        else
        {
            if( goButton01.activeSelf == true )
                goButton01.SetActive( false );
        }
        
        if( _strScenarioName2 != null &&
		    P3AdvEngineMgr.Instance.advEngine.DataManager.FindScenarioData( _strScenarioName2 ) != null )
        {
            if( goButton02.activeSelf == false )
                goButton02.SetActive( true );

            goButton02.GetComponent<UIButton>().isEnabled = _bScenario2;
        }
        else
        {
            if( goButton02.activeSelf == true )
                goButton02.SetActive( false );
        }
    }
}
