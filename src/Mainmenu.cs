/*
 * Shows the main menu on a 1024x768 grid stretched to the screen. Play loads the "FinalGamePlay"
 * scene with an activity spinner, two other buttons open store pages in the browser, and Escape
 * quits the application.
 */
using UnityEngine;

[System.Serializable]
public class Mainmenu : MonoBehaviour
{
	public Texture logo;
	public Texture screentexture;
	public float originalWidth = 1024f;
	public float originalHeight = 768f;
	public Vector3 scale;
	public bool start = true;	
	public bool gamgui = true;
	public bool hintvariable = true;
	public bool menuvariable;
	public GUIStyle play;
	public GUIStyle more;
	public GUIStyle share;
	public AudioClip buttonSound;
	public AudioClip button;
	
	
	void Start () 
	{
		// The gameplay screens can leave time frozen at 0 when pausing or failing, so it is set
		// back to normal speed here.
		Time.timeScale = 1;
		start = true;
		gamgui = true;
		menuvariable = true;
		
	}
	
	void Update () 
	{
		// On Android, the back button is reported as KeyCode.Escape.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	void OnGUI()
	{
		scale.x = Screen.width/originalWidth;// calculate hor scale
		scale.y = Screen.height/originalHeight;// calculate vert scale
		scale.z = 1;
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		if(menuvariable)
		{
			// Fixed at 1024x768, so the scale matrix stretches the background to fill any screen.
			GUI.DrawTexture(new Rect(0,0,1024,768),screentexture);
			
			GUI.DrawTexture(new Rect(40,80,527,270),logo);
			
			//Play Button
			if (GUI.Button(new Rect(originalWidth - 280 ,originalHeight / 2 - 50,276,104), string.Empty, play))
			{
				audio.PlayOneShot(buttonSound);
				start = false;
				gamgui = false;
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
				Handheld.StartActivityIndicator();
				// Loads by scene name, so a scene called "FinalGamePlay" must exist in the build.
				Application.LoadLevel("FinalGamePlay");
			}
			// More Games Button
			if (GUI.Button(new Rect(originalWidth - 350 ,originalHeight / 2 + 100,276,104), string.Empty, more))
			{
				audio.PlayOneShot(buttonSound);
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
			}
			//Share Button
			if (GUI.Button(new Rect(originalWidth - 280 ,originalHeight / 2 + 250,276,104), string.Empty, share))
			{
			audio.PlayOneShot(button);
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.arenagame");
			}
		}		
	}
}
