/*
 * Drives the front-end menu as a chain of panels: main menu, quad selection, environment, mode,
 * level list, then an async scene load. The choices live in static fields (Quads, Environment, the
 * mode flags, Prefernces and the level numbers), so they outlive scene loads, and Start can reopen
 * on the environment panel when GameDesign reports a finished level. Each frame, Update
 * re-evaluates the buy or select state of the shown quad from PlayerPrefs ownership flags and the
 * coin total. The "back" branch of Buttons walks the same chain in reverse, testing panels in a
 * fixed order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using LitJson;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// LevelsSelection sets this together with CurrentLevel and CurrentHeliesToDestroy, all from
	/// the one chosen level number.
	/// </summary>
	public static int DistanceToTravel=1;
	public GameObject rewardpenal,videopenal,LevelInnerPenal,mode_selection,QuadCamera,MenuCamera,QuadCenter;
	/// <summary>
	/// Mode index: 0 is timed, 1 is fuel and 2 is endless. LoadLevel adds it to Environment * 3 + 1
	/// to pick the scene offset.
	/// </summary>
	private int mod;
	/// <summary>
	/// mode_button sets exactly one of these to true and clears the other two.
	/// </summary>
	public static bool endless,fuel,timed;
	public Text coins;
	public Text amount;
	public Button Buy;
	/// <summary>
	/// PlayerPrefs key that holds the unlocked level count. en sets it to the environment name and
	/// mode_button appends a mode letter, e.g. "snow" plus "f" gives "snowf".
	/// </summary>
	public static string Prefernces;
	public GameObject BlackRibben;
	public Button Select;
	public static int CurrentLevel;
	public static int CurrentcarsToDestroy;
	public static int CurrentHeliesToDestroy;
	
	public GameObject mainMenuPanel;
	public GameObject LevelSelectionpanel;
	public GameObject QuitPanel;
	public GameObject LoadingPanel;
	public GameObject Musicon;
	public GameObject Musicoff;
	public AudioSource ButtonClick;
	public static bool isMusic = true;
	/// <summary>
	/// Index into bike of the quad on show, from 0 to 2. Quad 0 is free; quads 1 and 2 must be
	/// bought.
	/// </summary>
	public static int Quads;
	
	public GameObject Quad_panel;
	public System.Collections.Generic.List <GameObject> bike;
	public Button Quad_left ;
	public Button Quad_right ;
	/// <summary>
	/// 0 is highway, 1 snow, 2 desert and 3 city, matching the names set in en.
	/// </summary>
	public static int Environment;
	public GameObject Enviro_panel;
	public System.Collections.Generic.List <GameObject> Enviro;
	public Button Enviro_left  ;
	public Button Enviro_right ;
	bool seen = true;
	/// <summary>
	/// rot caches the object tagged "quad", which Update spins.
	/// </summary>
	GameObject rot,srt;
	
	
	/// <summary>
	/// Called with 0, 1 or 2 from the mode panel. Timed and fuel open the level list, while endless
	/// loads its scene at once.
	/// </summary>
	public void mode_button(int i) 
	{
		mode_selection.SetActive (false);
		if (i == 0) 
		{
			timed = true;
			fuel = false;
			endless = false;
			LevelSelectionpanel.SetActive(true);
			// The mode letter is always appended, as "desert" already ends in t; "back" from level
			// selection strips exactly one trailing character.
			Prefernces += "t";
			mod=0;
		}
		if (i == 1)
		{
			fuel = true;
			timed = false;
			endless = false;
			LevelSelectionpanel.SetActive(true);
			if(!Prefernces.EndsWith("f"))
			{
				Prefernces += "f";
			}
			mod=1;
		}
		if (i == 2) 
		{
			if(!Prefernces.EndsWith("e"))
			{
				Prefernces += "e";
			}
			mod=2;
			endless = true;
			timed = false;
			fuel = false;
			// Endless has no level list, so its scene loads straight away, with mod already set to
			// 2.
			LoadLevel ();
		}
		// Unlocks level buttons 0 through the count saved under Prefernces. A saved 3 enables
		// children 0 to 3; an unsaved key reads 0 and enables only the first.
		for(int a =0 ;a<=PlayerPrefs.GetInt(Prefernces);a++)
		{
			LevelInnerPenal.transform.GetChild (a).GetComponent<Button> ().interactable = true;
		}
	}
	
	bool isStart;
	
	/// <summary>
	/// Runs on each load of the menu scene. It zeroes the "target" and "distance" prefs and shows
	/// the current quad. Then either the main menu appears after 0.1 s through StartPanel or, after
	/// a finished level, the environment panel opens directly.
	/// </summary>
	void Start ()
	{
		
		isStart=true;
		
		
		PlayerPrefs.SetInt ("target", 0);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PlayerPrefs.SetInt ("distance", 0);
		bike [0].SetActive (false);
		bike[1].SetActive(false);
		bike[2].SetActive(false);
		
		
		bike [Quads].SetActive (true);
		
		int co = PlayerPrefs.GetInt("coins",0);
		coins.text=co.ToString();
		
		
		
		if (Quads <= 0)   { Quad_left.transform.gameObject.SetActive (false); }
		Quad_left.transform.gameObject.SetActive (false);
		bike [Quads].SetActive (true);
		// Returning from a completed level skips the title panel, so the player picks the next
		// environment with the same quad.
		if(GameDesign.isLevelcomplete)
		{
			isStart=false;
			LoadingPanel.SetActive(false);
			
			mainMenuPanel.SetActive(false);
			MenuCamera.SetActive(true);
			Enviro_panel.SetActive (true);
		}
		if(isStart)
			Invoke("StartPanel",0.1f);
		
		if(isMusic == true){
			Musicon.SetActive(true);}
		else {Musicoff.SetActive(true);}
		// NativeBridge.played is static, so the interstitial is skipped on the first menu load of
		// a session and shown on later ones.
		if(NativeBridge.played==true)
			NativeBridge.Instance.showInterstial1();
		NativeBridge.played = true;
	}
	
	/// <summary>
	/// Environment button handler. An index of 0 to 3 sets both Environment and the base prefs key,
	/// which drops any mode letter left from an earlier pass, then opens mode selection through
	/// Buttons("SE").
	/// </summary>
	public void en(int i) { Environment = i;
		if (Environment == 0) { Prefernces = "highway"; }
		if (Environment == 1) { Prefernces = "snow"; }
		if (Environment == 2) { Prefernces = "desert"; }
		if (Environment == 3) { Prefernces = "city"; }
		
		Enviro_panel.SetActive (false);
		Buttons ("SE");
	}
	
	void Update()
	{
		// The turntable is looked up while rot is unset, then turned every frame.
		if (!rot) 
		{
			rot = GameObject.FindGameObjectWithTag ("quad");
		}
		if (rot) 
		{
			// The turn is scaled by deltaTime, so the model turns 100 degrees per second whatever
			// the frame rate.
			rot.transform.Rotate (Vector3.up * Time.deltaTime*100);
		}
		
		// Quad 0 needs no purchase: the right arrow and Select show, while Buy and the lock ribbon
		// hide.
		if(Quads == 0)	
		{
			Quad_left.transform.gameObject.SetActive (false);
			Quad_right.transform.gameObject.SetActive (true);
			BlackRibben.SetActive(false);
			Buy.gameObject.SetActive(false);
			Select.gameObject.SetActive(true);
			int co = PlayerPrefs.GetInt("coins",0);
			coins.text=co.ToString();
		}
		
		if(Quads == 1)	
		{
			
			int bikeCost = 2000;
			// PlayerPrefs key "1" holds ownership of quad 1, and Buy_button writes it. While the
			// quad is locked, Buy appears only if the coins cover the 2000 cost; with 1500 coins
			// only the price and the ribbon show.
			if(PlayerPrefs.GetInt("1",0) == 0)//0 Means its Not Purchased
			{
				BlackRibben.SetActive(true);
				Select.gameObject.SetActive(false);
				int co = PlayerPrefs.GetInt("coins",0);
				amount.text = bikeCost.ToString();
				Buy.gameObject.SetActive(co>=bikeCost);
			}
			else if(PlayerPrefs.GetInt("1",0) == 1)//1 means its purchased
			{
				BlackRibben.SetActive(false);
				Buy.gameObject.SetActive(false);
				Select.gameObject.SetActive(true);
				int co = PlayerPrefs.GetInt("coins",0);
				coins.text=co.ToString();
			}
		}
		if(Quads == 2)
		{
			// The last quad hides the right arrow, matching QR's stop at index 2. Its ownership
			// key is "2" and its cost is 3300.
			Quad_right.transform.gameObject.SetActive (false);
			Quad_left.transform.gameObject.SetActive (true); 
			int bikeCost = 3300;
			if(PlayerPrefs.GetInt("2",0) == 0)//0 Means its Not Purchased
			{
				BlackRibben.SetActive(true);
				Select.gameObject.SetActive(false);
				int co = PlayerPrefs.GetInt("coins",0);
				amount.text = bikeCost.ToString();
				Buy.gameObject.SetActive(co>=bikeCost);
			}
			else if(PlayerPrefs.GetInt("2",0) == 1)//1 means its purchased 
			{
				BlackRibben.SetActive(false);
				Buy.gameObject.SetActive(false);
				Select.gameObject.SetActive(true);
				int co = PlayerPrefs.GetInt("coins",0);
				coins.text=co.ToString();
			}
			
		}
		
		
		// Escape opens the quit panel from the main menu, closes it back to the main menu, or
		// otherwise closes the video offer.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			
			ButtonClick.Play();
			if(mainMenuPanel.activeSelf)
			{ 
				mainMenuPanel.SetActive(false);
				QuitPanel.SetActive(true);
			}
			else if(QuitPanel.activeSelf)
			{
				QuitPanel.SetActive(false);
				mainMenuPanel.SetActive(true);
			}
			else if(videopenal.activeSelf)
			{
				videopenal.SetActive(false);
			}
		}
	}
	
	public void download()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.luxury.limousine.car.parking");
	}
	
	/// <summary>
	/// Costs 2000 and 3300 must match the amounts shown in Update; Update shows Buy only when the
	/// coins cover the cost.
	/// </summary>
	public void Buy_button()
	{
		// The ownership flag is written before the coins are deducted. The next Update reads the
		// same key and swaps Buy for Select.
		if(Quads == 1)
		{
			PlayerPrefs.SetInt("1",1);
			
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-2000);
			
			int co = PlayerPrefs.GetInt("coins",0);
			coins.text=co.ToString();
		}
		else if(Quads == 2)
		{
			PlayerPrefs.SetInt("2",1);
			
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)-3300);
			
			int co = PlayerPrefs.GetInt("coins",0);
			
			coins.text=co.ToString();
		}
	}
	
	/// <summary>
	/// Single handler for every menu button, chosen by the string the UI passes. An unmatched name
	/// only plays the click.
	/// </summary>
	public void Buttons (string buttonName)
	{
		
		ButtonClick.Play();
		
		if (buttonName == "play") 
		{
			// Opening the quad panel always restarts at quad 0 and swaps the menu camera for the
			// quad camera.
			Quads = 0;
			bike [0].SetActive (true);
			bike[1].SetActive(false);
			bike[2].SetActive(false);
			MenuCamera.SetActive (false);
			QuadCamera.SetActive (true);
			QuadCenter.SetActive(false);
			mainMenuPanel.SetActive (false);
			Quad_panel.SetActive (true);
			
		}
		else if (buttonName == "QR") 
		{
			// At the last index only the arrows change. Otherwise the current model is hidden
			// before Quads moves, so exactly one model stays active.
			if(Quads >= 2){Quad_right.transform.gameObject.SetActive (false);Quad_left.transform.gameObject.SetActive (true); }
			else{
				bike [Quads].SetActive (false);
				Quads++;
				bike [Quads].SetActive (true);
				Quad_left.transform.gameObject.SetActive (true);
			}
			
		}
		else if (buttonName == "QL")
		{
			// The left arrow is hidden once Quads reaches 0, here, in Start and in Update, which
			// keeps this branch from running at 0.
			bike [Quads].SetActive (false);
			Quads--;
			bike [Quads].SetActive (true);
			Quad_right.transform.gameObject.SetActive (true);
			
			if(Quads <= 0)	
			{
				Quad_left.transform.gameObject.SetActive (false);
				amount.text = "0";
			}
		}
		
		
		else if (buttonName == "ST") 
		{
			QuadCamera.SetActive (false);
			MenuCamera.SetActive (true);
			Quad_panel.SetActive (false);
			Enviro_panel.SetActive (true);
		}
		else if (buttonName == "ER") 
		{
			// Environment stays within 0 to 3 because the arrow for a direction is hidden once its
			// bound is reached.
			if(Environment >= 3) {Enviro_right.transform.gameObject.SetActive (false);}
			Environment ++;
			Enviro_left.transform.gameObject.SetActive (true);
			if (Environment >= 3) 
			{
				Enviro_right.transform.gameObject.SetActive (false);
			}
			
		}
		else if (buttonName == "EL") 
		{
			if(Environment <= 0) {Enviro_left.transform.gameObject.SetActive (false);}
			Environment --;
			Enviro_right.transform.gameObject.SetActive(true); 
			if(Environment <= 0) {Enviro_left.transform.gameObject.SetActive (false);}
		}
		
		else if(buttonName == "SE")
		{
			MenuCamera.SetActive(true);
			mode_selection.SetActive(true);
		}
		
		
		else if(buttonName == "moregame")
		{
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
		}
		else if(buttonName == "facebook")
		{
			Application.OpenURL ("https://www.facebook.com/SampleStudio/");
		}
		
		
		
		else if(buttonName == "share")
		{
			SocialNetworks.ShareURL("ATV QUAD RACER- Xtreme Offroad Endless Bike Racing","https://play.google.com/store/apps/details?id=com.samplestudio.atv.quad.racer.xtreme.offroad");
			
		}
		else if(buttonName == "coins")
		{
			videopenal.SetActive(true);
		}
		else if(buttonName == "Watchvideo")
		{
			NativeBridge.Instance.showRewardVideo();
		}
		else if(buttonName == "Reward")
		{
			if(rewardpenal.activeSelf){
				rewardpenal.SetActive(false);
			}
			
			
		}
		else if(buttonName == "sound")
		{
			// AudioListener.pause mutes all audio at once. The static isMusic keeps the choice, so
			// Start can pick the matching icon on later loads.
			isMusic=!isMusic;
			if(isMusic==true)
			{
				AudioListener.pause = false;
				Musicon.SetActive(true);
				Invoke("soundbtn",1.0f);
				Musicoff.GetComponent<Animator>().enabled = false;
				Musicoff.SetActive(false);
			}
			
			else
			{
				AudioListener.pause = true;
				Musicoff.SetActive(true);
				Musicoff.GetComponent<Animator>().enabled = true;
			}
		}
		else if(buttonName == "quityes")
		{
			Application.Quit();
		}
		else if (buttonName == "back") 
		{
			if(DateUtil.GetCurrDayInt ()>=20190427){
				NativeBridge.Instance.showInterstial1();
			}
			// Panels are tested in this order, so each press takes at most one step back even if
			// several panels are active.
			if(mainMenuPanel.activeSelf)
			{ 
				mainMenuPanel.SetActive(false);
				QuitPanel.SetActive(true);
			}
			
			else if(LevelSelectionpanel.activeSelf)
			{
				LevelSelectionpanel.SetActive(false);
				mode_selection.SetActive(true);
				// Children 1 to 10 are relocked. Child 0, the first level, stays enabled for the
				// next mode.
				for(int i=1;i<11;i++){
					try{
						LevelInnerPenal.transform.GetChild (i).GetComponent<Button> ().interactable = false;
					}catch(Exception ex){
						Debug.LogError(ex);
					}
					
										
				}
					// The environment name stays, so the next mode_button appends a fresh letter
					// to it.
					Prefernces = Prefernces.Substring(0,Prefernces.Length-1);
			}
			
			else if(mode_selection.activeSelf){
				mode_selection.SetActive(false);
				Enviro_panel.SetActive(true);
				
			}
			
			else if(Enviro_panel.activeSelf)
			{ 
				// Going back from environments returns to quad selection, reset to quad 0.
				Quads = 0;
				BlackRibben.SetActive(false);
				QuadCenter.SetActive(false);
				Enviro_panel.SetActive(false);
				MenuCamera.SetActive(false);
				bike [0].SetActive (true);
				bike[1].SetActive(false);
				bike[2].SetActive(false);
				Quad_panel.SetActive(true);
				QuadCamera.SetActive (true);
			}
			
			else if (Quad_panel.activeSelf) 
			{
				
				// Leaving quad selection hides every model and returns to the menu camera.
				Quad_left.transform.gameObject.SetActive (false);
				
				
				bike [0].SetActive (false);
				bike[1].SetActive(false);
				bike[2].SetActive(false);
				Quad_panel.SetActive(false);
				QuadCamera.SetActive (false);
				mainMenuPanel.SetActive(true);
				MenuCamera.SetActive(true);
			}
			
			else if(QuitPanel.activeSelf)
			{ 
				QuitPanel.SetActive(false);
				mainMenuPanel.SetActive(true);
				MenuCamera.SetActive(true);
			}
			
		}
	}
	
	//----------------------Main Menu Panel-------------------//
	//Levels
	
	public void TotalCars(int numOfCars)
	{
		
		CurrentcarsToDestroy = numOfCars;
		
	}
	
	/// <summary>
	/// Level button handler that sets distance, level and helicopter count from the one level
	/// number. The load is delayed 1 s, after the loading panel is shown.
	/// </summary>
	public void LevelsSelection(int LevelNum)
	{
		ButtonClick.Play();
		DistanceToTravel =LevelNum;
		CurrentLevel =LevelNum;
		CurrentHeliesToDestroy =LevelNum;
		LoadingPanel.SetActive(true);
		LevelSelectionpanel.SetActive(false);
		Invoke("LoadLevel",1.0f);
		
	}
	
	
	void ShowInterstitail()
	{
	}
	
	
	/// <summary>
	/// Scenes follow the menu in build order, three per environment in mode order, so the offset is
	/// Environment * 3 + mod + 1. For example, desert (2) in fuel mode (1) loads buildIndex + 8.
	/// </summary>
	public void LoadLevel()
	{
		Musicoff.GetComponent<Animator>().enabled = false;
		if(Environment==0) {
			if(mod==0)SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+1);
			if(mod ==1)SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+2);
			if(mod ==2){
				// Only endless turns the loading panel on here, since it comes from mode_button
				// without passing through LevelsSelection.
				LoadingPanel.SetActive(true);SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+3);
			}
		}
		if (Environment == 1) 
		{
			if(mod==0){
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+4);
			}
			if(mod==1){
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+5);
			}
			if(mod==2){
				LoadingPanel.SetActive(true);
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+6);
			}
		}
		if (Environment == 2) 
		{
			if(mod==0){
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+7);
			}
			if(mod==1){
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+8);
			}
			if(mod==2){
				LoadingPanel.SetActive(true);
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+9);
			}
		}
		if (Environment == 3) 
		{
			if(mod==0){
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+10);
			}
			if(mod==1){
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+11);
			}
			if(mod==2){
				LoadingPanel.SetActive(true);
				SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex+12);
			}
		}
	}
	
	/// <summary>
	/// Called after the delay set in Start. It shows the title panel with the menu camera and hides
	/// every quad model.
	/// </summary>
	void StartPanel()
	{
		bike [0].SetActive (false);
		bike [1].SetActive (false);
		bike [2].SetActive (false);
		LoadingPanel.SetActive (false);
		mainMenuPanel.SetActive (true);
		MenuCamera.SetActive (true);
		QuadCamera.SetActive (false);
	}
	//----On CAllback-------
	public void onComplete(){
		// Rewarded-video completion: closes the offer, shows the reward panel and adds 250 coins.
		// The coin text changes only when Update next rewrites coins.text.
		if(videopenal.activeSelf)
		{ 
			videopenal.SetActive(false);
		}
		rewardpenal.SetActive(true);
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)+250);
	}

	public void onCancel(){
		// Cancelled video: only the offer panel closes, and no coins are added.
		if(videopenal.activeSelf)
		{ 
			videopenal.SetActive(false);
		}
	}
	public void notAvailable(){
		
		// Uses ShowToast, which shows an Android toast with this message.
		ShowToast.showToastMessage("Video not available");
	}
}
