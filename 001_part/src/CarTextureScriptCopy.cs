/*
 * Works like the color variant but swaps the main texture from an array, indexed by the "Color"
 * preference, which defaults to 1 when unset.
 */
using UnityEngine;

[System.Serializable]
public class CarTextureScriptCopy : MonoBehaviour
{
    public int textureIndex;
    public Texture2D[] textures;
    
    public void Start () {
    	if(Constants.UserIdentity == "nil")
	    renderer.material.mainTexture = textures[GetPreference("Color")];
    }

    public void SetColor(int index)
    {
		renderer.material.mainTexture = textures[index];   
    }

    public int GetPreference( string Key) {
    if(!PlayerPrefs.HasKey(Key))
	SetPreference(Key , 1);

    return PlayerPrefs.GetInt(Key);
    }

    public void SetPreference( string Key , int v) {
    PlayerPrefs.SetInt(Key , v);
    }
}
