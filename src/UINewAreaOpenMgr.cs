/*
 * Plays the full-screen announcement for a newly opened chapter, or a "to be continued" card when
 * no further chapter applies. Init normalises the chapter index, fills the sprite and labels, and
 * starts a coroutine. That coroutine fades the background in, pops the info panel, plays the
 * particle and text effects, waits, pops the panel out, sends the caller's callback message, fades
 * out, restores the music and finally deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//---------------------------------------------------------
public class UINewAreaOpenMgr : MonoBehaviour
{
    // object for inspector
    public UISprite spriteBG;
    public GameObject goAreaInfoRoot;
    public UISprite spriteArea;
    public UILabel labelAreaIndex;
    public UILabel labelAreaName;
    public ParticleSystem psEffect;
    public EffectManager emChapter;
    public AudioSource audioSourceChaprter;

    int _iChapterIndex = 0;

    //---------------------------------------------------------
    void Awake()
    {
        // Stops the particles from firing when the object is activated, so they start only when
        // the coroutine plays them.
        psEffect.playOnAwake = false;
    }

    //---------------------------------------------------------
    public void Init( int iNewChapterIndex, 
                      GameObject targetObject,
                      string targetFunc,
                      bool isMaxFloor = false )
    {
        _iChapterIndex = iNewChapterIndex;

        // Negative indices, indices past the last normal chapter, and the max-floor case all fall
        // back to 0, which means the "to be continued" card.
        if( _iChapterIndex < 0 ||
            _iChapterIndex > P3GlobalDatas.iMaxNormalChapterIndex ||
            isMaxFloor == true )
        {
            _iChapterIndex = 0;
        }

        // The background is made transparent and the panel is scaled to zero so the coroutine
        // animates both in from nothing.
        spriteBG.color = Color.clear;
        goAreaInfoRoot.transform.localScale = Vector3.zero;

        if( _iChapterIndex == 0 )   // 다음에 계속...
        {
            spriteArea.spriteName = "BG_Area01";
            labelAreaIndex.text = Util.NSL( "다음 이야기를 기대해주세요." );
            labelAreaName.text = Util.NSL( "공사중..." );
        }
        else
        {
            // When the cleared normal floor has already reached the open maximum, Init returns
            // before starting the coroutine. In that case no animation plays, targetFunc is never
            // sent and the object stays active.
            if( P3GameMgr.Instance.aClearedMaxFloor[(int)eDungeonLevelType.NORMAL] >= P3GameMgr.Instance.iOpenNormalFloorMax )
            {
                // 오픈할 던전이 없으면 출력하지 않는다.
                return;
            }
            else
            {
                // Two-digit sprite name, so chapter 3 gives "BG_Area03".
                spriteArea.spriteName = string.Format("BG_Area{0:D02}", _iChapterIndex);
                labelAreaIndex.text = string.Empty;
                labelAreaName.text = P3String.GetChapterNameString(_iChapterIndex);
            }
        }

        StartCoroutine( ShowNewAreaOpenAni( targetObject, targetFunc ) );
    }

    //---------------------------------------------------------
    IEnumerator ShowNewAreaOpenAni( GameObject targetObject, string targetFunc )
    {
        // Music is muted only while sound is on, and it is unmuted under the same checks at the
        // end.
        if( P3SoundPlayer.Instance.IsOn() )
        {
            if( P3MusicPlayer.Instance.IsOn() )
            {
                P3MusicPlayer.Instance.Mute( true );
            }

            audioSourceChaprter.audio.Play();
        }

        float fTime = 0.2f;
        TweenColor.Begin( spriteBG.gameObject, fTime, Color.black );
        
        yield return new WaitForSeconds( fTime );

        fTime = 0.5f;
        // This 0.5 s pop-in runs during the 5 s wait below rather than before it.
        iTween.ScaleTo( goAreaInfoRoot,
                        iTween.Hash( "scale", Vector3.one,
                                     "time", fTime,
                                     "islocal", true,
                                     "easetype", iTween.EaseType.easeOutBack ) );

        // Resets and restarts the particle system together with its children, so each showing
        // starts from an empty effect.
        psEffect.Simulate( 0.0f, true, true );
        psEffect.Play( true );

        if( _iChapterIndex == 0 )
        {
            emChapter.SetText( Util.NSL( "다음에 계속됩니다" ), true );
        }
        else
        {
            emChapter.SetText( Util.NSL( "새로운 챕터가 열렸습니다" ), true );
        }

        emChapter.PlayAnimation( 0.0f );

        // WaitForSeconds follows the scaled time, so the whole sequence, about 5.9 s at normal
        // speed, stalls while Time.timeScale is 0.
        yield return new WaitForSeconds( 5.0f );

        iTween.ScaleTo( goAreaInfoRoot,
                        iTween.Hash( "scale", Vector3.zero,
                                     "time", fTime, 
                                     "islocal", true,
                                     "easetype", iTween.EaseType.easeInBack ) );

        yield return new WaitForSeconds( fTime );

        // The callback is sent after the panel has shrunk away but before the background fades
        // out. DontRequireReceiver stops a missing method from raising an error.
        if( targetObject != null &&
            targetFunc != null )
        {
            targetObject.SendMessage( targetFunc, SendMessageOptions.DontRequireReceiver );
        }

        fTime = 0.2f;
        TweenColor.Begin( spriteBG.gameObject, fTime, Color.clear );

        yield return new WaitForSeconds( fTime );
            
        if( P3SoundPlayer.Instance.IsOn() )
        {
            if( P3MusicPlayer.Instance.IsOn() )
            {
                P3MusicPlayer.Instance.Mute( false );
            }
            
            audioSourceChaprter.audio.Stop();
        }

        // Deactivating the object also ends this coroutine, which is already on its last step.
        this.gameObject.SetActive( false );
    }
}
