/*
 * Tints one material of the renderer from a color table. At start it uses the stored "Color" index
 * when the identity constant is "nil", and SetColor lets other code pick an index.
 */
using UnityEngine;

[System.Serializable]
public class CarTextureScript : MonoBehaviour {
    public int textureIndex;
    public Color[] color = new Color[7];
    public int colorID;


    public void Start () {
    Debug.Log("Constants.UserIdentity"+Constants.UserIdentity);
    	if(Constants.UserIdentity == "nil")
	    renderer.materials[textureIndex].color = color[GetPreference("Color")];
    }

    public void SetColor(int index)
    {

		renderer.materials[textureIndex].color = color[index];
		while (renderer.materials[textureIndex].color != color[index])
			 	renderer.materials[textureIndex].color = color[index];
	    
    }

    public int GetPreference( string Key) {
    // A missing key is first stored as 1, so the default color index is 1.
    if(!PlayerPrefs.HasKey(Key))
	SetPreference(Key , 1);

    return PlayerPrefs.GetInt(Key);
    }

    public void SetPreference( string Key , int v) {
    PlayerPrefs.SetInt(Key , v);
    }
}
