/*
 * Drives a modal message window that has a title, two message lines and either an OK/Cancel pair
 * or a single Confirm button. ShowMessage activates the object, fills the labels, chooses the
 * button set from whether a confirm delegate is given, and scales the window in. Close scales it
 * back to zero, and iTween then calls CloseComplete, which deactivates the object. Both tweens
 * ignore the time scale, so the window still animates while the game is paused.
 */
using UnityEngine;

//----------------------------------------------------------------------
public class UIMessageMgr : MonoBehaviour
{
    //----------------------------------------------------------------------

    // object for inspector
    public GameObject goBlackBG;
    public GameObject goWindowRoot;
    public UILabel labelTitle;
    public UILabel labelMessage1;
    public UILabel labelMessage2;

    //----------------------------------------------------------------------
    public GameObject goButtonRoot;
    public UIButton btnOk;
    public UIButton btnCancel;
    public UIButton btnConfirm;

    //----------------------------------------------------------------------
    public void Close()
    {
        // Close only starts the shrink tween. The object stays active for the 0.25 s until
        // CloseComplete runs.
        ShowCloseAni();
    }

    //----------------------------------------------------------------------
    void CloseComplete()
    {
        this.gameObject.SetActive( false );
    }

    //----------------------------------------------------------------------
    void ShowOpenAni()
    {
        // Grows the window from its current scale to full size. After a Close it starts from zero,
        // which gives the pop-in effect.
        iTween.ScaleTo( goWindowRoot,
                        iTween.Hash( "scale",           Vector3.one,
                                     "time",            0.25f,
                                     "ignoretimescale", true,
                                     "easetype",        iTween.EaseType.easeOutBack ) );
    }

    //----------------------------------------------------------------------
    void ShowCloseAni( string targetFunc = null )
    {
        // Without a callback name the tween ends in CloseComplete and the window deactivates. With
        // a name, iTween sends that message to this object instead, so the object stays active
        // unless that method deactivates it.
        if( targetFunc == null )
        {
            iTween.ScaleTo( goWindowRoot,
                            iTween.Hash( "scale",           Vector3.zero,
                                         "time",            0.25f,
                                         "ignoretimescale", true,
                                         "easetype",        iTween.EaseType.easeInBack,
                                         "oncomplete",      "CloseComplete",
                                         "oncompletetarget",this.gameObject ) );
        }
        else
        {
            iTween.ScaleTo( goWindowRoot,
                            iTween.Hash( "scale",           Vector3.zero,
                                         "time",            0.25f,
                                         "ignoretimescale", true,
                                         "easetype",        iTween.EaseType.easeInBack,
                                         "oncomplete",      targetFunc,
                                         "oncompletetarget",this.gameObject ) );
        }
    }

    //----------------------------------------------------------------------
    public void ShowMessage( string strTitle, string strMessage1, string strMessage2, EventDelegate edOk, EventDelegate edCancel, EventDelegate edConfirm )
    {
        this.gameObject.SetActive( true );

        labelTitle.text = strTitle;
        labelMessage1.text = strMessage1;
        labelMessage2.text = strMessage2;

        // A non-null confirm delegate selects single-button mode. In the other mode both edOk and
        // edCancel are dereferenced, so callers must pass both.
        if( edConfirm != null )
        {
            if( btnOk.gameObject.activeSelf == true )
                btnOk.gameObject.SetActive( false );

            if( btnCancel.gameObject.activeSelf == true )
                btnCancel.gameObject.SetActive( false );

            if( btnConfirm.gameObject.activeSelf == false )
                btnConfirm.gameObject.SetActive( true );

            // The delegate is marked one-shot so that NGUI removes it after it fires once.
            // Clearing the list first leaves this call's delegate as the button's only handler.
            edConfirm.oneShot = true;
            btnConfirm.onClick.Clear();
            btnConfirm.onClick.Add( edConfirm );
        }
        else
        {
            if( btnOk.gameObject.activeSelf == false )
                btnOk.gameObject.SetActive( true );

            if( btnCancel.gameObject.activeSelf == false )
                btnCancel.gameObject.SetActive( true );

            if( btnConfirm.gameObject.activeSelf == true )
                btnConfirm.gameObject.SetActive( false );

            // The same rule applies to the pair: each button keeps only the delegate from the
            // latest ShowMessage call, and that delegate fires at most once.
            edOk.oneShot = true;
            edCancel.oneShot = true;

            btnOk.onClick.Clear();
            btnOk.onClick.Add( edOk );

            btnCancel.onClick.Clear();
            btnCancel.onClick.Add( edCancel );
        }

        ShowOpenAni();
    }
}
