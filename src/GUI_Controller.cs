/*
 * Draws the in-game HUD with immediate-mode GUI laid out on a 1024x768 grid and stretched to the
 * real screen, and moves the player through start, playing, pause, failed and success screens
 * using bool flags. The PlayerPrefs key "GameOver" works as an input gate: it is 0 until the Start
 * button writes 1, and MobileController only routes touches while it is 1. Touches on the
 * on-screen textures call sc_man and sc_weapon. The static flags gameover and success are shared
 * with Player_Health, which hides the health bars once either is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUI_Controller : MonoBehaviour
{
	/// <summary>
	/// Reference resolution: every Rect in OnGUI is in these units, and the GUI matrix stretches
	/// them to the actual screen.
	/// </summary>
	float originalWidth = 1024;
	float originalHeight = 768;
	Vector3 scale;
	sc_man man_script;
	sc_weapon weapon_script;
	Transform _camera;
	bool defence = false;
	public int defence_timer = 0;
	int defence_random = 0;
	bool enable_button = false;
	bool start;
	bool pause;	
	bool resume;
	bool restart;
	/// <summary>
	/// Set once sc_man.counter reaches 50; static so other scripts can read it without a reference.
	/// </summary>
	[System.NonSerialized]
	public static bool success = false;
	/// <summary>
	/// Start sets this to true so the HUD buttons and touch handling stay off behind the start
	/// screen. The failed panel is not drawn meanwhile, because it sits inside the !start branch.
	/// </summary>
	[System.NonSerialized]
	public static bool gameover = false;
	public GameObject DefenceButton;
	public GameObject Attack1Button;
	public GameObject Attack2Button;
	public GameObject joystick;
	public GameObject ComboButton;
	public GUIStyle StartButton;
	public GUIStyle PauseButton;
	public GUIStyle ResumeButton;
	public GUIStyle RestartButton;
	public GUIStyle MenuButton;
	public Texture Blank;
	public Texture Pause;
	public Texture Failed;
	public Texture Succeed;
	public Texture ComboPopup;
	public Texture combo_hint;
	bool killed = false;
	public GUITexture DefenceTexture;
	public GUITexture Attack1Texture;
	public GUITexture Attack2Texture;
	public GUITexture ComboTexture;
	public Texture[] Textures;
	[System.NonSerialized]
	public static bool hidetextures = false;
	public GameObject googleads;
	
	void Awake()
	{
		// Writing 0 blocks MobileController until the Start button writes 1.
		PlayerPrefs.SetInt("GameOver",0);
		
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
	}
	void Start () 
	{
		// Both components must be on this same GameObject, because MobileController calls them
		// without null checks.
		man_script = GetComponent(typeof(sc_man)) as sc_man;
		weapon_script = GetComponent(typeof(sc_weapon)) as sc_weapon;
		_camera = GameObject.Find("Camera").transform;
		defence_random = Random.Range(0,110);
		PlayerPrefs.SetInt("GameOver",0);
		start = true;
		pause = false;
		resume = true;
		restart = false;
		success = false;
		gameover = true;
		joystick.SetActive(false);
		ComboButton.SetActive(false);
		Attack1Button.SetActive(false);
		Attack2Button.SetActive(false);
		DefenceButton.SetActive(false);
		killed = false;
		hidetextures = false;
		// Resets the shared hit counter so the combo unlock and the success threshold count from
		// zero on every load.
		sc_man.counter = 0;
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	void Update () 
	{
		MobileController();
		// Reaching 5 unlocks the combo button, and nothing here locks it again. Reaching 50 ends
		// the round as a success.
		if(sc_man.counter >= 5)
		{
			enable_button = true;
			ComboButton.SetActive(true);
		}
		if(sc_man.counter >= 50)
		success = true;
	}
	/// <summary>
	/// The combo popup is drawn until killed becomes true, three seconds after this coroutine
	/// starts.
	/// </summary>
	IEnumerator killer()
	{
		yield return new WaitForSeconds(3);
		killed = true;
	}
	
	void OnGUI()
	{
		// Example: on a 1920x1080 screen, scale is 1.875 across and 1.40625 down.
		scale.x = Screen.width/originalWidth;// calculate hor scale
		scale.y = Screen.height/originalHeight;// calculate vert scale
		scale.z = 1;
		// Restored at the end so later GUI drawing in the frame is not scaled.
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// Your GUI code goes here, using original width and height as a guideline
		if(!gameover && !success)
		{
			Attack1Button.SetActive(true);
			Attack2Button.SetActive(true);
			DefenceButton.SetActive(true);
			if(enable_button && !killed)
			{
				// Horizontally centred: 1024/2 - 361.5 = 150.5, and with width 723 it ends at
				// 873.5.
				GUI.DrawTexture(new Rect(originalWidth/2 - 361.5f,150,723,169),ComboPopup);
				StartCoroutine(killer());
			}
		}
		if(start)
		{
			GUI.DrawTexture(new Rect(0,originalHeight - 150,originalWidth,150),combo_hint);
			PlayerPrefs.SetInt("GameOver",0);
			//Start Button
			if (GUI.Button(new Rect(originalWidth-260,originalHeight-120,220,100), string.Empty, StartButton))
			{
				// Clears gameover and opens the input gate. From then on, OnGUI enables the attack
				// and defence buttons and MobileController accepts touches.
				start = false;
				gameover = false;
				PlayerPrefs.SetInt("GameOver",1);
			}
		}
		if(!start)
		{
			if(resume)
			{
				joystick.SetActive(true);
				pause = false;
				// Runs on every frame while resumed, so time stays at normal speed until Pause
				// sets it to 0.
				Time.timeScale = 1;
				//Pause Button
				if (GUI.Button(new Rect(originalWidth-110,250,100,100), string.Empty, PauseButton))
				{
					Time.timeScale = 0;
					pause = true;
					resume = false;
					HZInterstitialAd.show(string.Empty);
				}
			}
			if(pause)
			{
				//Pause Interface
				joystick.SetActive(false);
				// Blank covers the whole screen first, so the panel and buttons are drawn over it.
				GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),Blank);
				GUI.DrawTexture(new Rect(originalWidth/2 - 269.5f,100,539,600),Pause);
				//Main Menu Button
				if (GUI.Button(new Rect(originalWidth/2 - 148,originalHeight/2 + 140,296,110), string.Empty, MenuButton))
				{
					gameover = false;
					pause = false;
					resume = true;
					// The time scale is restored before loading, so the next scene does not start
					// frozen.
					Time.timeScale = 1;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("mainmenu");
				}
				//Retry Button
				if (GUI.Button(new Rect(originalWidth/2 - 148,originalHeight/2 + 20,296,110), string.Empty, RestartButton))
				{
					gameover = false;
					pause = false;
					resume = true;
					Time.timeScale = 1;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel(Application.loadedLevel);
				}
				//Resume Button
				if (GUI.Button(new Rect(originalWidth/2 - 148,originalHeight/2 - 100,296,110), string.Empty, ResumeButton))
				{
					gameover = false;
					pause = false;
					resume = true;
					Time.timeScale = 1;
				}
			}
			// Re-applied on every frame while the failed screen is shown: time stays frozen, the
			// pause button stays hidden and the input gate stays closed.
			if(gameover)
			{
				joystick.SetActive(false);
				GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),Blank);
				PlayerPrefs.SetInt("GameOver",0);
				resume = false;
				Time.timeScale = 0;
				//Failed Interface
				GUI.DrawTexture(new Rect(originalWidth/2 - 269.5f,100,539,600),Failed);
				//Retry Button
				if (GUI.Button(new Rect(originalWidth/2 - 148,originalHeight/2 - 80,296,110), string.Empty, RestartButton))
				{
					gameover = false;
					pause = false;
					resume = true;
					Time.timeScale = 1;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					// Reloading the current scene runs Start again, which resets the statics, the
					// counter and the input gate.
					Application.LoadLevel(Application.loadedLevel);
				}
				//Main Menu Button
				if (GUI.Button(new Rect(originalWidth/2 - 148,originalHeight/2 + 80,296,110), string.Empty, MenuButton))
				{
					gameover = false;
					pause = false;
					resume = true;
					Time.timeScale = 1;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("mainmenu");
				}
				googleads.SetActive(true);
			}
			if(success)
			{
				joystick.SetActive(false);
				GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),Blank);
				PlayerPrefs.SetInt("GameOver",0);
				
				// Unlike the failed screen, this branch leaves Time.timeScale unchanged.
				GUI.DrawTexture(new Rect(originalWidth/2 - 400,80,800,400),Succeed);
				//Retry Button
				if (GUI.Button(new Rect(originalWidth/2 - 148,originalHeight/2 + 20,296,110), string.Empty, RestartButton))
				{
					gameover = false;
					pause = false;
					resume = true;
					Time.timeScale = 1;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel(Application.loadedLevel);
				}
				//Main Menu Button
				if (GUI.Button(new Rect(originalWidth/2 - 148,originalHeight/2 + 150,296,110), string.Empty, MenuButton))
				{
					gameover = false;
					pause = false;
					resume = true;
					Time.timeScale = 1;
					Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
					Handheld.StartActivityIndicator();
					Application.LoadLevel("mainmenu");
				}
				googleads.SetActive(true);
			}
		}
		GUI.matrix = svMat; // restore matrix
	}
	/// <summary>
	/// Touches count only while neither gameover nor success is set and the "GameOver" gate is 1.
	/// Each touch is tested against every texture, so overlapping textures or several fingers can
	/// trigger several actions in one frame.
	/// </summary>
	void MobileController()
	{
		int next = PlayerPrefs.GetInt("Next");
		if(!gameover && !success)
  		if(PlayerPrefs.GetInt("GameOver") == 1)
        for (var i = 0; i < Input.touchCount; ++i) 
		{
			if (DefenceTexture.HitTest(Input.GetTouch(i).position))
			{ 
				man_script.Defence();
			}
			if (Attack1Texture.HitTest(Input.GetTouch(i).position))
			{ 
				weapon_script.Attack(0,4);
			}
			if (Attack2Texture.HitTest(Input.GetTouch(i).position))
			{ 
				weapon_script.Attack(1,3);
			}
			// The combo texture responds only after the counter has reached 5.
			if(enable_button)
			if (ComboTexture.HitTest(Input.GetTouch(i).position))
			{ 
				weapon_script.Attack(3,4);
			}
		}
	}
}
