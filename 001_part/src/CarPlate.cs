/*
 * Shows a blinking "WRONG WAY" label while the car faces against a wrong-way trigger volume.
 * Trigger checks set the flag and report it to the GameScript on the main camera. A
 * self-rescheduling Invoke swaps between two GUI styles, and OnGUI draws the label in whichever
 * style is current.
 */
using UnityEngine;

[System.Serializable]
public class CarPlate : MonoBehaviour {
    private bool isWrongWay = false;
    public GUISkin Skin;
    
    private string font;
    private string firstFont;
    private string secondFont;

    private GameScript gameScript;
    public Transform _transform;
    public int bottom = 100;

    public void Awake(){
    	_transform = this.transform;
    }
    
    public void OnTriggerStay( Collider other ) {
    if(other.name == "WrongWayTriggers") {
    // Vector3.Angle gives 0 to 180 degrees, truncated here to an int, so 120 sets wrong way and 45
    // clears it.
    int dot = (int)Vector3.Angle(other.transform.forward, _transform.forward);
    
    if(dot >= 90) {
    	// After game over the flag can still be cleared but is never set.
    	if(gameScript.isGameOver == true) return;
    	
    	isWrongWay = true;
    	gameScript.SetWrongWay(true);
    }
    else {
    isWrongWay = false;
    gameScript.SetWrongWay(false);
    
    }
  	}
}

    public void Start () {
    gameScript = (GameScript)Camera.main.GetComponent("GameScript");
    
    firstFont = "FirstBoldFont";
    secondFont = "SecondBoldFont";

    if(Screen.width == 480){
    firstFont += "_iPhone";
    secondFont += "_iPhone";
    
    bottom = 50;
    }
    
    font = firstFont;
    Invoke("Blinking" , 1);
    }

    public void Blinking(){
    if(font == firstFont) font = secondFont;
    else font = firstFont;

    Invoke("Blinking" , 0.5f);
    }

    public void OnGUI () {
    	bool _true = true;
    	
    GUI.skin = Skin;
    
    if(isWrongWay == _true)
    GUI.Label(new Rect(0 , bottom , Screen.width , 50) , "WRONG WAY" , font);
    }
    
    public void SetIsWrongWay( bool value){
    isWrongWay = value;
    }
}
