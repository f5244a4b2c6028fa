/*
 * Declares enums for transform space, looping, finish actions and object anchor positions; the
 * first member of each is its zero default.
 */
using UnityEngine;

public enum TRANSFORM_SPACE{
	LOCAL,
	WORLD
};

public enum LOOP_TYPE{
	LOOP,
	LOOP_REVERSE
};

public enum ON_FINISH_ACTION{
	NONE,
	DISABLE_OBJECT,
	DESTROY_OBJECT,
	RESET_ANIMATION
};

public enum OBJ_POS{
	CENTER,
	TOP_LEFT,
	TOP_RIGHT,
	BOTTOM_RIGHT,
	BOTTOM_LEFT
};
