/*
 * Runs a full-screen fade to white or black and back, driven by one lazily created object that
 * survives scene loads. A doFade call is ignored while a fade is running. Otherwise it clears
 * earlier targets, stores either a scene index or two callbacks, and starts Fade. Fade raises
 * alpha from 0 to 1 over the fade-out time, then runs callback_in or loads the scene. It lowers
 * alpha back to 0 over the fade-in time, clears the fading flag and runs callback_out. With useGL
 * false, OnGUI stretches a one-pixel texture over the screen in currentColor.
 */
using UnityEngine;
using System.Collections;
using System;


public class FadeEffect  : MonoBehaviour {
    public static int COLORTYPE_WHITE = 1;
	public static int COLORTYPE_BLACK = 2;
	private static FadeEffect m_Instance;
  	
  	private Material m_Material;
  	private int m_SceneIndex = -1;
  	private System.Action m_callback_in;
    private System.Action m_callback_out;
  	private bool m_Fading;
  	
  	private static Texture2D bg;
  	private static bool useGL = false;
  	
  	private Color currentColor;
 	
 	
 	/// <summary>
 	/// AddComponent runs Awake at once, which assigns m_Instance and marks the object
 	/// DontDestroyOnLoad.
 	/// </summary>
 	private static FadeEffect Instance {
	    get {
	      if (m_Instance == null) {
	        m_Instance = new GameObject("AutoFade").AddComponent<FadeEffect>();
	        useGL = false;
	        
	        // GL.LoadOrtho() is broken in the iPhone-OpenGL-ES-1.1 multiplatform build? Can't see what's wrong...
			if (!useGL)
			    bg = new Texture2D( 1, 1 );
	      }
	      return m_Instance;
	    }
	 }
	  
	static public bool Fading {
	    get { return Instance.m_Fading; }
  	}  
  	
  	static public void doFade(int targetScene, float aFadeOutTime, float aFadeInTime, int aColor)
  	{  
  	  // A second request made during a fade is dropped, callbacks included.
  	  if (FadeEffect.Fading)
      return;
      Instance.clearPrevious();
  	  Instance.m_SceneIndex = targetScene;
  	  Instance.StartFade(aFadeOutTime, aFadeInTime, aColor);   
  	}
  	
  	static public void doFade(System.Action callback_in, System.Action callback_out, float aFadeOutTime, float aFadeInTime, int aColor)
  	{  	 
      if (FadeEffect.Fading)
      return; 
      Instance.clearPrevious();
      Instance.m_callback_in = callback_in;
      Instance.m_callback_out = callback_out;
      Instance.StartFade(aFadeOutTime, aFadeInTime, aColor);	    
  	}
  	
  	
  	
  	private void clearPrevious()
  	{
  		Instance.m_callback_in = null;
  		Instance.m_callback_out = null;
  		Instance.m_SceneIndex = -1;
  	}
  	
  	
  	
  	void Awake(){
	    DontDestroyOnLoad(this);
	    m_Instance = this;
	    
	    m_Material = new Material("Shader \"Plane/No zTest\" { SubShader { Pass { Blend SrcAlpha OneMinusSrcAlpha ZWrite Off Cull Off Fog { Mode Off } BindChannels { Bind \"Color\",color } } } }" );
  	}
	 
	 
  	private void DrawQuad(float aAlpha){
  	    currentColor.a = aAlpha;
  	    if (useGL) {
		    m_Material.SetPass(0);
		    GL.PushMatrix();
		    GL.LoadOrtho();
		    GL.Begin(GL.QUADS);
		    GL.Color(currentColor);
		    GL.Vertex3(0, 0, -1);
		    GL.Vertex3(0, 1, -1);
		    GL.Vertex3(1, 1, -1);
		    GL.Vertex3(1, 0, -1);
		    GL.End();
		    GL.PopMatrix();
	    }
    }
   
    IEnumerator Fade(float aFadeOutTime, float aFadeInTime){
	    float t = 0.0f;
	    while (t < 1.0f) {
		    yield return new WaitForEndOfFrame();
		    // Clamp01 makes the loop end at exactly 1; with aFadeOutTime 0.5 at 60 fps each frame
		    // adds about 0.033, so the fade-out takes about 30 frames.
		    t = Mathf.Clamp01(t + Time.deltaTime / aFadeOutTime);
		    DrawQuad( t );
	    }
      
 	    // The screen is fully covered at this point, so the scene swap or callback happens out of
 	    // sight.
 	    if (m_callback_in != null)
          m_callback_in();
        else if (Instance.m_SceneIndex != -1)  
        {
        	Application.LoadLevel(Instance.m_SceneIndex);
   	    }
        while( t > 0.0f ){
            yield return new WaitForEndOfFrame();
            t = Mathf.Clamp01(t - Time.deltaTime / aFadeInTime);
            DrawQuad( t );
        }
        // The flag is cleared before callback_out runs, so that callback can start a new fade.
        m_Fading = false; 
        if (m_callback_out != null)
               m_callback_out();
    }

    private void StartFade(float aFadeOutTime, float aFadeInTime, int colorType) 
    {
	    m_Fading = true;
	    Debug.Log("STARTING FADE. USING GL: " + useGL);
	    if(colorType == COLORTYPE_BLACK)
	        currentColor = Color.black;
	    else
	       currentColor = Color.white;
	    // Note: can't use LoadOrtho() in OnGUI, so for non-GL version, I use a GUI.DrawXXX call to make it fade.
	    if (!useGL) {
	        bg.SetPixel( 0, 0, currentColor );
	        bg.Apply();
	    }
	    // Alpha starts at 0 so the first OnGUI frame draws nothing until the coroutine raises it.
	    currentColor.a = 0;
	    StartCoroutine(Fade(aFadeOutTime, aFadeInTime));
    }
  
    void OnGUI() 
    {
	    if (!useGL && m_Fading) {
		    GUI.color = currentColor;
		    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);
	    }
    }

}
