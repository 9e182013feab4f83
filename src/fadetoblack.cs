/*
 * Fades a full-screen black mask in while fadeToblackRoutine is called each frame: the first call
 * creates the mask at alpha 0, and later calls raise alpha by 0.25 per second until it passes 1,
 * after about four seconds, when isFadingDone starts reporting true.
 */
using UnityEngine;

// this class controls the FadeToBlack mask
public class fadetoblack {
	
	GUITexture gui_FadeToBlack; // this var is assign with the fade prefab
	float alpha;
	bool donefading;
	
	public fadetoblack()
	{
	
	}
	
	public void fadeToblackRoutine()
	{
		if(gui_FadeToBlack == null && !donefading)
		{
			gui_FadeToBlack = Object.Instantiate( Resources.Load ( "GUIAssets/gui_fadeToBlack" , typeof( GUITexture) )) as GUITexture;
			gui_FadeToBlack.pixelInset = new Rect(0,0 ,Screen.width * 1.35f ,Screen.height );
			gui_FadeToBlack.transform.position = new Vector3(0,0,4.0f);
			alpha = 0;
		}
		else
		{
			if(!donefading)
			{
				alpha = alpha +  0.25f * Time.deltaTime;
				gui_FadeToBlack.color = new Color( gui_FadeToBlack.color.r, gui_FadeToBlack.color.g, gui_FadeToBlack.color.b, alpha);
			}
			if(alpha > 1.0f)
			{
				donefading = true;
			}
		}
	}
	
	public bool isFadingDone()
	{
		return donefading;
	}
	
	public void killfadeMask()
	{
		// Needs the mask to exist, so call it only after the routine has run once.
		Object.Destroy(gui_FadeToBlack.gameObject);
	}
}
