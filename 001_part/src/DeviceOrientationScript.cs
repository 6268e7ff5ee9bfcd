/*
 * Each frame restricts autorotation to landscape left and stops the screen from dimming.
 */
using UnityEngine;

public class DeviceOrientationScript : MonoBehaviour {
	
	public virtual void  Update (){
		
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = true;
		
		iPhoneSettings.screenCanDarken = false;
	}
}
