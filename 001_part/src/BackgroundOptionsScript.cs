/*
 * Runs the background-picking menu: InitializeTextures loads button and gallery textures for one
 * of three screen-width buckets, which Start needs before it computes the arrow positions from bg
 * and previous. Arrow buttons cycle through three backgrounds, and the chosen one is drawn fading
 * in. Choosing the preview or the start button saves the index to PlayerPrefs, silences the
 * persistent background audio and loads GameScene; Escape or the back button loads
 * TrackOptionsScene.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BackgroundOptionsScript : MonoBehaviour
{
  public Texture2D back_iPhone;
  public bool isLoading = true;
  private BaseGUIScript baseGUIScript;
  private Texture2D next;
  private Texture2D previous;
  public Texture2D[] gallery_iPhone;
  public Texture2D[] gallery_iPad;
  private Texture2D[] gallery;
  public int selectedIndex;
  public Texture2D back_iPad;
  public Texture2D previous_iPad;
  public Texture2D previous_iPhone;
  public Texture2D next_iPad;
  public Texture2D next_iPhone;
  private Texture2D startRace;
  public Texture2D startRace_iPhone;
  public float sizeFactor = 1;
  private Texture2D btnback;
  private Texture2D bg;
  private float alpha = 0; 
  private int RightArrowX;
  private int LeftArrowX;
  public Texture2D selectedTexture;
  private float buttonAlignment;
  private float addHeight=0;
  private string DevicePrefix;
  private float factor=0;
  public Texture2D bg_iPad;
  public Texture2D bg_iPhone;
  private float addX=0;

  private float bgScreenTopPos = 0;
  private float bgScreenLeftPos = 0;

  private float imageScreenTopPos = 0;
  private float imageScreenLeftPos = 0;

  // Use this for initialization
  public virtual void Start ()
  {
    baseGUIScript = (BaseGUIScript)Camera.main.GetComponent ("BaseGUIScript");

    // Three slots, filled by InitializeTextures from files bg1 to bg3 in the size folder, so index
    // 0 holds bg1.
    gallery = new Texture2D[3];
    selectedIndex = 0;
    InitializeTextures ();

    selectedTexture = gallery[0];
    // The stored choice replaces the 0 set above; a first run stores and returns 0.
    selectedIndex = GetPreference ("SelectedBackground");

    // Centres each arrow in the margin beside the bg image scaled down by sizeFactor. Example: a
    // 480 screen, a 270 wide bg and sizeFactor 1.35 give a 200 wide image and 140 margins; a 40
    // wide arrow then gives LeftArrowX (140-40)/2 = 50 and RightArrowX 140+200+50 = 390, mirroring
    // it.
    LeftArrowX = (int)((Screen.width - bg.width / sizeFactor) / 2 - previous.width) / 2;
    RightArrowX = (int)((Screen.width - bg.width / sizeFactor) / 2 + bg.width / sizeFactor + LeftArrowX);

    StartInvoke ();
  }

  int incrementHeight= 1;

  public virtual void InitializeTextures ()
  {
    string siz = null;

    // Buckets the screen width into 480, 800 or 1024; the bucket names both the Resources folder
    // and the file prefix, so a 900 wide screen loads 800/800_back.
    int width = 480;
    if (Screen.width < 800) {
      width = 480;
    } else if (Screen.width >= 800 && Screen.width < 1024) {
      width = 800;
    } else if (Screen.width >= 1024) {
      width = 1024;
    }

    DevicePrefix = width + "/";

    siz = width + string.Empty;

    btnback = (Texture2D)Resources.Load (DevicePrefix + siz + "_" + "back");
    next = (Texture2D)Resources.Load (DevicePrefix + siz + "_" + "nextbutton");
    previous = (Texture2D)Resources.Load (DevicePrefix + siz + "_" + "previousbutton");
    startRace = (Texture2D)Resources.Load (DevicePrefix + siz + "_" + "start_race");
    bg = (Texture2D)Resources.Load (DevicePrefix + "Background" + "/" + "bg");
    for (int i = 1; i <= 3; i++) {
      gallery [i - 1] = (Texture2D)Resources.Load (DevicePrefix + "Background" + "/" + "bg" + i);
    }

    // Layout offsets per bucket. Within the 1024 bucket the branches test Screen.width itself, so
    // a screen exactly 1024 wide and a wider one use the same textures but different draw
    // positions.
    if (width == 480) {
      addHeight = 34;
      buttonAlignment = 7;
      factor = 2;
      sizeFactor = 1.35f;
      bgScreenTopPos = 50;
      bgScreenLeftPos = 87;
      imageScreenTopPos = 64;
      imageScreenLeftPos = 102;
      incrementHeight = 8;
    } else {
      factor = 2.7f;
      if (width == 800) {
        addHeight = 52;
        sizeFactor = 1.4f;
        addX = 80;
        bgScreenTopPos = 85;
        bgScreenLeftPos = 167;
        imageScreenTopPos = 110;
        imageScreenLeftPos = 190;
        incrementHeight = 20;
      }else if( Screen.width == 1024)
      {
        sizeFactor = 1.5f;
        addHeight = 66;
        buttonAlignment = -2;
        addX = 130;
        bgScreenTopPos = 105;
        bgScreenLeftPos = 205;
        imageScreenTopPos = 134;
        imageScreenLeftPos = 235;
        incrementHeight = 12;
      }else if(Screen.width>1024)
      {
        sizeFactor = 1.5f;
        addHeight = 66;
        buttonAlignment = -2;
        addX = 130;
        bgScreenTopPos = 165;
        bgScreenLeftPos =  335;
        imageScreenTopPos = 194;
        imageScreenLeftPos = 365;
        incrementHeight = 18;

        LeftArrowX = 145;

        
      }
    }   
  }

  public virtual void StartInvoke ()
  {
    // Invoke calls SetLoading by name after 0.5 seconds, which clears isLoading.
    Invoke ("SetLoading", 0.5f);
  }

  public virtual void SetLoading ()
  {
    isLoading = false; 
  }

  // Update is called once per frame
  public virtual void Update ()
  {
    // Fades the image in: ShowPreviousImage and ShowNextImage reset alpha to 0, and it climbs by
    // 0.1 per frame to about 1 after ten frames.
    if (alpha < 1)
      alpha += 0.1f;
    if (Input.GetKeyDown (KeyCode.Escape)) {
      ShowTrackScene (); 
    }
  }

  // to display gui, is a built in function
  public virtual void OnGUI ()
  {
    Debug.Log ("backgrnd screen"+GetPreference("Control"));
    DrawGUI();
  }

  public virtual void DrawGUI ()
  {
    // Only on screens wider than 1024 does height become 25; it trims 12.5 from the drawn image
    // heights and moves the start button 175 pixels right.
    float height = 0;
    if (Screen.width > 1024) {
      height = 25;
    }
    // Back button y, for example in the 480 bucket with a 320 high screen and a 50 high texture:
    // 320-50-34-7+2-8 = 223.
    if (GUI.Button(new Rect(10, Screen.height - btnback.height - addHeight - buttonAlignment + factor - incrementHeight,btnback.width,btnback.height), btnback,string.Empty)) {			
      ShowTrackScene (); 
    }
    if (GUI.Button (new Rect (LeftArrowX, (Screen.height - previous.height - addHeight) / 2, previous.width, previous.height), previous,string.Empty)) {			
      ShowPreviousImage (); 
    }
    if (GUI.Button (new Rect (RightArrowX, (Screen.height - next.height - addHeight) / 2, next.width, next.height), next,string.Empty)) {		 
      ShowNextImage (); 
    }

    GUI.DrawTexture(new Rect(bgScreenLeftPos,bgScreenTopPos,bg.width,bg.height-height/2),bg);

    // An invisible button the size of bg, centred on screen, so clicking the preview also confirms
    // the choice.
    if(GUI.Button(new Rect((Screen.width - bg.width) / 2,
      (Screen.height - bg.height-addHeight) / 2,
      bg.width,
      bg.height), 
      string.Empty,string.Empty)) {
      SaveInfoAndGotoNextScene ();
    }

    selectedTexture = gallery[selectedIndex];
    Color oldColor = GUI.color;
    // GUI.color keeps this alpha for the rest of the pass, so the start button drawn below fades
    // in with the image.
    GUI.color = new Color(oldColor.r,oldColor.g,oldColor.b,alpha);

    GUI.DrawTexture(new Rect(imageScreenLeftPos,
      imageScreenTopPos,
      selectedTexture.width,
      selectedTexture.height-height/2),
      selectedTexture);

    // x starts at 150, adds the bucket's addX, subtracts buttonAlignment, and adds 175 on screens
    // wider than 1024, where height is 25.
    if (GUI.Button(new Rect(150 + addX - buttonAlignment + (height * 7),Screen.height - startRace.height - addHeight - buttonAlignment - incrementHeight, startRace.width, startRace.height), startRace,string.Empty)) {		
      SaveInfoAndGotoNextScene (); 
    }
  }

  /// <summary>
  /// Alternative layout using the iPad textures, with bg and the selected image centred at their
  /// sizes divided by sizeFactor.
  /// </summary>
  public virtual void DrawIPadGUI ()
  {
    if (GUI.Button(new Rect(20,Screen.height-back_iPad.height-18-addHeight, back_iPad.width,back_iPad.height), back_iPad,string.Empty)) {			
      ShowTrackScene (); 
    }
    if (GUI.Button (new Rect (LeftArrowX, (Screen.height - previous_iPad.height - addHeight) / 2, previous_iPad.width, previous_iPad.height), previous_iPad,string.Empty)) {			
      ShowPreviousImage (); 
    }
    if (GUI.Button (new Rect (RightArrowX, (Screen.height - next_iPad.height - addHeight) / 2, next_iPad.width, next_iPad.height), next_iPad,string.Empty)) {		 
      ShowNextImage (); 
    }

    GUI.DrawTexture(new Rect((Screen.width - bg.width/sizeFactor) / 2,
      (Screen.height - bg.height/sizeFactor-addHeight) / 2,
      bg.width/sizeFactor,
      bg.height/sizeFactor), 
      bg);

    if (GUI.Button(new Rect((Screen.width - bg.width/sizeFactor) / 2,
      (Screen.height - bg.height/sizeFactor-addHeight) / 2,
      bg.width/sizeFactor,
      bg.height/sizeFactor), 
      string.Empty,string.Empty))
    {
      SaveInfoAndGotoNextScene ();
    }

    selectedTexture = gallery[selectedIndex];
    Color oldColor = GUI.color;
    GUI.color = new Color(oldColor.r,oldColor.g,oldColor.b,alpha);

    GUI.DrawTexture(new Rect((Screen.width - selectedTexture.width/sizeFactor) / 2,
      (Screen.height-selectedTexture.height/sizeFactor-addHeight) / 2,
      selectedTexture.width/sizeFactor,
      selectedTexture.height/sizeFactor),
      selectedTexture);

    if (GUI.Button(new Rect((Screen.width - startRace.width)/2,Screen.height-back_iPad.height-18-addHeight, startRace.width, startRace.height), startRace,string.Empty)) {		
      SaveInfoAndGotoNextScene (); 
    }
  }

  /// <summary>
  /// The choice is saved before GameScene loads, and the persistent background audio is set to
  /// volume 0 rather than muted. GameObject.Find returns null when no object is named
  /// AudioListener, and the GetComponent call then throws.
  /// </summary>
  public virtual void SaveInfoAndGotoNextScene ()
  {
    baseGUIScript.PlayButtonClickClip ();
    SetPreference ("SelectedBackground", selectedIndex);
    SetPreference ("ShowHelpScreen", 1);
    ShowGameLoading ();

    BackgroundAudioScript audioScript = (BackgroundAudioScript)GameObject.Find ("AudioListener").GetComponent ("BackgroundAudioScript");
    audioScript.SetVolume (0);
    Application.LoadLevel ("GameScene");
  }

  public virtual void ShowPreviousImage ()
  {
    baseGUIScript.PlayButtonClickClip ();
    alpha =0; 
    // Wraps below zero to the last image, so going back from 0 gives 2.
    selectedIndex--;
    if (selectedIndex < 0) {
      selectedIndex = gallery.Length-1;
    } 
  }

  public virtual void ShowNextImage ()
  {
    baseGUIScript.PlayButtonClickClip ();
    alpha =0; 
    // Wraps past the end to 0, so going forward from 2 gives 0.
    selectedIndex++;
    if (selectedIndex > gallery.Length-1) {
      selectedIndex = 0;
    } 
  }

  public virtual void ShowTrackScene ()
  {
    ShowLoader ();
    Application.LoadLevel ("TrackOptionsScene");
  }

  public virtual void ShowLoader ()
  {
    baseGUIScript.PlayButtonClickClip ();
    LoadingScript loadingScript = (LoadingScript)Camera.main.GetComponent ("LoadingScript");
    loadingScript.ShowLoader ();
  }

  public virtual void ShowHelpLoader ()
  {
    baseGUIScript.PlayButtonClickClip ();
    LoadingScript loadingScript = (LoadingScript)Camera.main.GetComponent ("LoadingScript");
    loadingScript.ShowHelpLoader ();
  }

  public virtual void ShowGameLoading ()
  {
    LoadingScript loadingScript = (LoadingScript)Camera.main.GetComponent ("LoadingScript");
    loadingScript.ShowGameLoading ();
  }

  /// <summary>
  /// A missing key is stored as 0 here, whereas BackgroundAudioScript stores 1.
  /// </summary>
  public virtual int GetPreference (string key)
  {
    if (!PlayerPrefs.HasKey (key)) {
      SetPreference (key, 0);
    }

    return PlayerPrefs.GetInt (key);
  }

  public virtual void SetPreference (string key,int v)
  {
    PlayerPrefs.SetInt (key, v);
  }
}
