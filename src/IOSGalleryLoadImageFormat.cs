/*
 * Gallery image encodings: PNG is 0 and JPEG is 1, the reverse of AndroidCameraImageFormat.
 */
using UnityEngine;



//--------------------------------------
// IOS Gallery Enum
//-------------------------------------- 

public enum IOSGalleryLoadImageFormat {
	PNG,
	JPEG
}
