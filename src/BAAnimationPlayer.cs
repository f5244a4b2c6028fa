/*
 * Plays the named clip on the first child BoneAnimation once per activation: OnEnable clears the
 * flag, and the next LateUpdate plays the clip and sets the flag again.
 */
using UnityEngine;

public class BAAnimationPlayer : MonoBehaviour {
    public string AnimationClipNameForPlay;
    private SmoothMoves.BoneAnimation _ba;
    private bool _isPlaying = false;

	void Start () {
        _ba = base.gameObject.GetComponentInChildren<SmoothMoves.BoneAnimation>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
        if (_isPlaying == false)
        {
            if (_ba != null)
            {
                _ba.Play(AnimationClipNameForPlay);
            }
            _isPlaying = true;
        }	
	}

    void OnEnable()
    {
        _isPlaying = false;
    }
}
