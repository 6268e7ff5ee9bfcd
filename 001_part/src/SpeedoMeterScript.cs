using System;
using UnityEngine;

[System.Serializable]
public class SpeedoMeterScript : MonoBehaviour
{
	// define our needle and dial textures and their positions on screen
	public Texture2D dialTex;
	public Texture2D needleTex;
	Vector2 dialPos;
	//so i can control retina/non retina and portrait / landscape mode
	// now some angles to define speedo range
	public float topSpeed;
	// the angle will need adjusting if the size of the dial is changed
	public float stopAngle;
	public float topSpeedAngle;
	public float speed; // public so we can see the current speed from another script
    public float sizeFactor;
    float addHeight;
    private GameScript gameScript;

	// save our centre position for later on
	public Vector2 centre;

	// save the current gui matrix for later on
	public Matrix4x4 savedMatrix;

	public float speedFraction;
	public float needleAngle;
    public SpeedoMeterScript()
    {
        // OnGUI overwrites this value before it is ever used.
        savedMatrix = GUI.matrix;
    }

	public virtual void  Start () {
        gameScript = (GameScript)Camera.main.GetComponent("GameScript");

        sizeFactor = 1;
        //portrait mode
			
        if (Screen.width < 800)
        {
            sizeFactor = 2;
            // This adds to the value already set, so each Start call shifts the stop angle by
            // another 6 degrees.
            stopAngle += 6;
            // The bottom offset depends on whether the ads flag is set, so the dial clears the
            // banner area.
            if (GetPreference("IsAdsRemoved") == 0)
                addHeight = 48;
			else
                addHeight = 32;
				
        }
        else if (Screen.width >= 800 && Screen.width < 1024)
        {
            if (GetPreference("IsAdsRemoved") == 0)
                addHeight = 80;
			else
                addHeight = 66;
				
            sizeFactor = 1.3f;
        }
        else if (Screen.width >= 1024)
        {
            if (GetPreference("IsAdsRemoved") == 0)
                addHeight = 90;
			else
                addHeight = 66;
				
        }
			
        dialTex = (Texture2D)Resources.Load("common/speedometer");
        needleTex = (Texture2D)Resources.Load("common/needle");
        // The dial is centred horizontally and sits addHeight plus 10 pixels above the bottom
        // edge. For example, a 512-pixel dial on a 480-wide screen with sizeFactor 2 gives x =
        // (480 - 256) / 2 = 112.
        dialPos = new Vector2((Screen.width - dialTex.width / sizeFactor) / 2, Screen.height - addHeight - dialTex.height / sizeFactor / 2 - 10);

	}

	public virtual float Convert_Miles_Per_Hour_To_Meters_Per_Second (float value){
		// One mile per hour is exactly 0.44704 metres per second. The method below uses the
		// reciprocal.
		return value * 0.44704f;
	}

	public virtual float Convert_Meters_Per_Second_To_Miles_Per_Hour (float value){
		return value * 2.2369363f;
	}
	
    public virtual int GetPreference(String key)
    {
        // A missing key is stored as 0, so later reads see it as present.
        if (!PlayerPrefs.HasKey(key))
            SetPreference(key, 0);
        return  (PlayerPrefs.GetInt(key));
    }
	
    public virtual void SetPreference(String key,int v)
    {
        PlayerPrefs.SetInt(key, v);
    }
	
    public virtual void SetPreference(String key,float v)
    {
        PlayerPrefs.SetFloat(key, v);
    }
	
    public virtual void OnGUI()
    {
        // The needle and dial are drawn only while the race is active.
        if (!gameScript.isGameActive)
            return;

        // The rigidbody reports metres per second, while topSpeed is compared in miles per hour.
        speed = Convert_Meters_Per_Second_To_Miles_Per_Hour(rigidbody.velocity.magnitude);
        GUI.DrawTexture(new Rect(dialPos.x, dialPos.y, dialTex.width / sizeFactor, dialTex.height / sizeFactor), dialTex);
        centre = new Vector2(dialPos.x + dialTex.width / (2 * sizeFactor), dialPos.y + dialTex.height / (2 * sizeFactor));

        // save the current matrix for later on
        savedMatrix = GUI.matrix;

        // this next block is for completeness' sake. It rotates the GUI matrix

        // first calculate the angle from the speed and angle parameters we set at the beginning
        speedFraction = speed / topSpeed;
        // Mathf.Lerp clamps the fraction to 0..1, so the needle stops at topSpeedAngle above
        // topSpeed. With stopAngle 20, topSpeedAngle 250 and speed at half of topSpeed, the angle
        // is 135. topSpeed must be above zero.
        needleAngle = Mathf.Lerp(stopAngle, topSpeedAngle, speedFraction);
        // This rotates GUI.matrix itself, so the matrix is restored after the needle to keep later
        // GUI drawing unrotated.
        GUIUtility.RotateAroundPivot(needleAngle, centre);

        // And then draw our needle. The needle is offset by half its drawn height from the centre
        GUI.DrawTexture(new Rect(centre.x, centre.y - needleTex.height / sizeFactor / 2, needleTex.width / sizeFactor, needleTex.height / sizeFactor), needleTex);
        // Finally re-load the GUI matrix
        GUI.matrix = savedMatrix;
    }

	public virtual void Main (){}
}
