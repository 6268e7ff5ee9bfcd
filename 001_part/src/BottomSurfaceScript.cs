/*
 * Picks the object's material texture from textures by the stored SelectedBackground index, which
 * is saved as 0 on first read.
 */
using System;
using UnityEngine;

[Serializable]
public class BottomSurfaceScript : MonoBehaviour
{
    public Texture2D[] textures;

    public virtual void Start()
    {
        // The stored index must be within the bounds of textures.
        renderer.material.mainTexture = textures[GetPreference("SelectedBackground")];
    }

    public virtual int GetPreference(string key)
    {
        if (!PlayerPrefs.HasKey(key))
            SetPreference(key, 0);

        return PlayerPrefs.GetInt(key);
    }

    public virtual void SetPreference(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
    }

    public virtual void Main()
    {
    }
}
