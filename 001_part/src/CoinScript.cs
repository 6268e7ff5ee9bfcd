/*
 * A spinning coin pickup: when the car body enters its trigger, it tells GameScript, adds 50 to
 * the "VartualAmount" float in PlayerPrefs and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class CoinScript : MonoBehaviour {
    
    private float virtualCurrency = 0f;
    private float coinValue = 50f;
    
    private GameScript gameScript;

	public Transform _transform;
    public float amount;
    
    public void Awake(){
    	_transform = this.transform;
    }
    
    public void OnTriggerEnter( Collider other ) {
    if(other.name == "CarBody") {
    Debug.Log("In Coin");
    	AddVartualCurrencyAmount();
    	Destroy(gameObject) ;
    }
}
	public void Update() {
		// Turns one degree about local z per frame, so spin speed follows frame rate.
		_transform.Rotate(new Vector3(0 , 0 , 1));
	}

    public void Start () {
    gameScript = (GameScript)Camera.main.GetComponent("GameScript");	
    // Awake has already cached _transform before this runs.
    _transform.eulerAngles = new Vector3(90 , 0 , 0);	
	}
	    
    public float GetVartualCurrencyAmount(){
	if(!PlayerPrefs.HasKey("VartualAmount"))
	PlayerPrefs.SetFloat("VartualAmount" , 0);
	
	return PlayerPrefs.GetFloat("VartualAmount");
	}
	
	public void AddVartualCurrencyAmount(){
	gameScript.CoinCollectListener();
	// For example, a stored 200 becomes 250, and amount keeps the last total written.
	amount = GetVartualCurrencyAmount() + coinValue;
	PlayerPrefs.SetFloat("VartualAmount" , amount);
	}

    public int GetPreference( string key) {
	if(!PlayerPrefs.HasKey(key))
	SetPreference(key , 1);

	return PlayerPrefs.GetInt(key);
	}

	public void SetPreference( string key , int v) {
	PlayerPrefs.SetInt(key , v);
	}
}
