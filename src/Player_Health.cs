using System;
using UnityEngine;
[System.Serializable]
public class Player_Health : MonoBehaviour
{
	public float originalWidth  = 1024f;
	public float originalHeight = 768f;
	public Vector3 scale;
	int healthbarsize = 0;
	/// <summary>
	/// Static so other scripts can change health without holding a reference. Start resets it
	/// because statics survive reloads.
	/// </summary>
	[NonSerialized]
	public static int playerhealth = 100;
	[NonSerialized]
	public static int enemyhealth = 100;
	public Texture healthbg;
	public Texture healthbar;
	public Texture E_healthbg;
	public Texture E_healthbar;
	public Texture Perfect;
	public Transform player;
	
	
	void Start () 
	{
		playerhealth = 100;
		enemyhealth = 100;
	}
	
	void Update () 
	{
	}
	
	void OnGUI()
	{
		scale.x = Screen.width/originalWidth;// calculate hor scale
		scale.y = Screen.height/originalHeight;// calculate vert scale
		scale.z = 1f;
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		// Your GUI code goes here, using original width and height as a guideline
		if(!GUI_Controller.gameover && !GUI_Controller.success)
		{
			if(playerhealth > 0)
			{
				// Each point is 2.5 units wide, so 100 health gives a 250-unit bar. The background
				// is drawn after it and so lies on top.
				GUI.DrawTexture(new Rect(112,135,playerhealth * 2.5f,47),healthbar);
				GUI.DrawTexture(new Rect(0,100,380,148),healthbg);
			}
			if(enemyhealth > 0)
			{
				GUI.DrawTexture(new Rect(originalWidth - 360,140,enemyhealth * 2.5f,47),E_healthbar);
				GUI.DrawTexture(new Rect(originalWidth - 380,100,380,148),E_healthbg);
			}
			if(enemyhealth == 100 && playerhealth <= 0 && sc_man.counter < 1)
			{
				GUI.DrawTexture(new Rect(originalWidth/2 - 350,150,700,164), Perfect);	
			}
			// Shows Perfect when the player wins at full health.
			if(playerhealth == 100 && enemyhealth <= 0)
			{
				GUI.DrawTexture(new Rect(originalWidth/2 - 350,150,700,164), Perfect);
			}
		}
		GUI.matrix = svMat; // restore matrix
	}
}
