/*
 * Assigns a randomly chosen texture from myTextures to this renderer's material at start.
 */
using UnityEngine;

[System.Serializable]
public class MaterialChanging : MonoBehaviour
{
	public Texture[] myTextures;
	
	void Start ()
	{
		renderer.material.mainTexture = myTextures[Random.Range(0,myTextures.Length)];
	}
	
	void Update () 
	{
		
	}
}
