/*
 * Room stages run from inviting at 0 to active at 3, and -1 marks the default variant.
 */
using UnityEngine;

public enum GP_RTM_RoomStatus {
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING= 0,
	ROOM_STATUS_AUTO_MATCHING= 1,
	ROOM_STATUS_CONNECTING= 2,
	ROOM_STATUS_ACTIVE= 3
}
