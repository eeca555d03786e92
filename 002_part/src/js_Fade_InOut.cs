using UnityEngine;


[System.Serializable]
public class js_Fade_InOut : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.1f;
	public static bool beShot;
	
	public int drawDepth = -1000;
	
	public float alpha = 1f;
	int fadeDir = -1;
	//(-1 to fade in, +1 to fade out)
	
	public virtual void OnGUI ()
	{
	    // fadeSpeed is alpha per second. At 0.1, a full fade takes 10 seconds. OnGUI runs for each
	    // GUI event, so alpha moves on the repaint alone, once a frame.
	    if (Event.current.type == EventType.Repaint) alpha += fadeDir * fadeSpeed * Time.deltaTime;
	    alpha = Mathf.Clamp01(alpha);
	    
	    Color guiColor = GUI.color;
	    guiColor.a = alpha;
	    GUI.color = guiColor;
	    GUI.depth = drawDepth;
	    
	    // One quad per half, so the fade covers both eyes equally.
	    GUI.DrawTexture(new Rect(0, 0, Screen.width / 2, Screen.height), fadeOutTexture);
	    GUI.DrawTexture(new Rect(Screen.width / 2, 0, Screen.width/2, Screen.height), fadeOutTexture);
	}
	
	public virtual void fadeIn ()
	{
	    fadeDir = -1;
	}
	
	public virtual void fadeOut ()
	{
	    fadeDir = 1;
	}
	
	public virtual void Update ()
	{
	    if (js_Fade_InOut.beShot) {
	        // Jumps nearly opaque and then fades back in.
	        alpha = 0.99f;
	        fadeIn();
	        // Reset once read, so one beShot triggers a single restart.
	        js_Fade_InOut.beShot = false;
	    }
	}
	
}
