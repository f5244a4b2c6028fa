/*
 * Captures the screen with transparency by drawing the first camera twice, once over black and
 * once over white, then finding each pixel's alpha from the difference. The camera's clear flags
 * and background colour are put back afterwards. The caller owns the returned texture, except in
 * the overload that writes a PNG file and then destroys it.
 */
using UnityEngine;
using System.IO;

public class zzTransparencyCapture
{	
	public static Texture2D capture(Rect pRect){		
		Camera cam = Camera.allCameras[0];
		
		CameraClearFlags temp_flags  = cam.clearFlags;
		Color temp_Color             = cam.backgroundColor;
		
		cam.clearFlags = CameraClearFlags.Color;
		cam.backgroundColor = Color.black;
		cam.Render ();
		Texture2D bgBlack = captureView(pRect);
		
		cam.backgroundColor = Color.white;
		cam.Render ();
		Texture2D bgWhite = captureView(pRect);
		
		for(int x=0; x<bgWhite.width; x++){
			for(int y=0; y<bgWhite.height; y++){
				Color clrBlack = bgBlack.GetPixel(x,y);
				Color clrWhite = bgWhite.GetPixel(x,y);
				
				// A pixel that is exactly clear in the black capture keeps its value from the
				// white capture.
				if (clrBlack != Color.clear) {
					bgWhite.SetPixel (x, y, getColor (clrBlack, clrWhite));
				}
			}
		}
		
		bgWhite.Apply();
		
		Texture2D texture = bgWhite;
		
		GameObject.DestroyImmediate(bgBlack);
		
		cam.backgroundColor = temp_Color;
		cam.clearFlags = temp_flags;
		
		return (texture);
	}
	
	public static Texture2D captureScreenshot(){
		return (capture(new Rect(0, 0, Screen.width, Screen.height)));
	}
	
	public static void captureScreenshot(string pFileName){
		Texture2D texture = captureScreenshot();
		
		try{
			using (FileStream fs = new FileStream(pFileName, FileMode.Create)){
            	BinaryWriter binary = new BinaryWriter(fs);
            	binary.Write(texture.EncodeToPNG());
        	}
		}finally{
			GameObject.DestroyImmediate(texture);
		}
	}
	
	private static Color getColor(Color pColorWhenBlack, Color pColorWhenWhite){
		float alpha = getAlpha(pColorWhenBlack.r, pColorWhenWhite.r);
		if (alpha <= 0f) {
			return (Color.clear);
		}
		// Dividing by alpha undoes the darkening that blending over black caused.
		return (new Color(pColorWhenBlack.r/alpha, pColorWhenBlack.g/alpha, pColorWhenBlack.b/alpha, alpha)); 
	}
	
	private static float getAlpha(float pColorWhenZero, float pColorWhenOne){
		// A colour c with alpha a reads c·a over black and c·a+(1−a) over white. The difference of
		// the red channels therefore gives 1−a. Example: black 0.2 and white 0.7 give alpha 0.5.
		return (1+pColorWhenZero-pColorWhenOne);
	}
	
	private static Texture2D captureView(Rect pRect){
		Texture2D captureTex = new Texture2D((int)pRect.width, (int)pRect.height, TextureFormat.ARGB32, false);
		// ReadPixels copies from whatever render target is active, which is the just-rendered
		// camera view here.
		captureTex.ReadPixels(pRect, 0, 0, false);
		return (captureTex);
	}
}
