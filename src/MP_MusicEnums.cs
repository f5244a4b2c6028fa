/// <summary>
/// Playback, repeat and shuffle modes; Default is zero for both repeat and shuffle.
/// </summary>
public enum MP_MusicPlaybackState{
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}

public enum MP_MusicRepeatMode{
	Default,
	None,
	One,
	All
}

public enum MP_MusicShuffleMode{
	Default,
	Off,
	Songs,
	Albums
}
