/*
 * Enumerates the modes for choosing which letters animate, the animation states, how play items
 * are assigned and their event kinds; each enum's first member is its zero default.
 */
using UnityEngine;

public enum LETTERS_TO_ANIMATE
{
	ALL_LETTERS,
	FIRST_LETTER,
	FIRST_LETTER_WORDS,
	FIRST_LETTER_LINES,
	LAST_LETTER,
	LAST_LETTER_WORDS,
	LAST_LETTER_LINES,
	CUSTOM,
	FIRST_WORD,
	LAST_WORD,
	NTH_WORD,
	FIRST_LINE,
	LAST_LINE,
	NTH_LINE
}

public enum LETTER_ANIMATION_STATE
{
	PLAYING,
	STOPPED,
	WAITING
}

public enum PLAY_ITEM_ASSIGNMENT
{
	PER_LETTER,
	CUSTOM
}

public enum PLAY_ITEM_EVENTS
{
	ON_START,
	ON_FINISH
}
