/*
 * Sets up and runs one race scene. Awake spawns the selected track, sets its waypoint count and
 * gives the four opponents distinct random lap times, then Start runs a timed countdown that
 * raises startboat and startgame. Each frame, Update refreshes the HUD and timer while the game
 * runs, scales the spray emitters with speed and keeps the player boat's pitch and roll within 30
 * degrees of level. The pause, quit and game-over buttons change Time.timeScale and reload or
 * switch scenes, and the pause flag decides which of them act.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class GameController : MonoBehaviour {

	private GlobalController globalController;
	public GameObject track1, track2, track3, track4, track5;
	public Material skybox1;
	public GameObject PauseAlertBox;
	private bool btnClicked=false;
	private bool pauseFlag=false;
	public GUITexture readystate;
	public Texture2D[] startgametexture2d_Arr;
	private int nitroclickcount=0;
	public GameObject wrongwayobject;
	public GameObject quitPanel;
	public Text gamescene_lap_time_txt;
	public Text gamescene_boat_speed_txt;
	private bool reverseBtnPressed=false;
	public Text gamescene_laptxt;
	public Text gamescene_postxt;
	private float speedFactor;
	private float gameMinEmision=1f;
	private float gameMaxEmision=60f;

	private float rotationAngle;
	public GameObject waterEmiter;
	public ParticleEmitter leftSideEmiter;
	public ParticleEmitter rightSideEmiter;
	private float currentEmisionToSet;
	private float startTime;
	private Vector3 trackpos;
	public GameObject playerBoat;
	private float boatXangle;
	private float boatZangle;

	void Start () {
		// Range(1, 255) returns 1 to 254, so roughly half the runs use skybox1.
		if(UnityEngine.Random.Range(1, 255) % 2==0)
		{
			RenderSettings.skybox =skybox1;
		}

		quitPanel.SetActive(false);
		
		Screen.sleepTimeout=-1;	
		
		trackpos = Vector3.zero;
		
		globalController.startgame=false;
		globalController.scenetext="From Car Scene";
		 
		readystate.enabled = true;			
		
		// setting the emption in boat
		waterEmiter.SetActive(false);
		// Starts the countdown chain: firstCount at 1.5 s, then secondCount, goCount and
		// thirdCount one second apart, so the race begins 4.5 s after Start.
		Invoke("firstCount",1.5f);
		
		leftSideEmiter.maxEmission=1f;
		rightSideEmiter.maxEmission=1f;
		startTime=0;
		globalController.timer=0f;
		globalController.reverseBool=false;
		btnClicked=false;
		pauseFlag=false;
		PauseAlertBox.SetActive(false);
		
		boatXangle=0;
		boatZangle=0;
		// disable wrong way panel
		globalController.wrongWay=false;

		setboatRiderTexture();
		wrongwayobject.SetActive(false);
		// Refreshes the speed and timer text every 0.25 s.
		InvokeRepeating("update_speed_text", 0f, 0.25f);
	}

	private void  setboatRiderTexture()
	{
		int selectedBoatVal=PlayerPrefs.GetInt("selectedboat",0);
	}

	void Update()
	{
		if(Time.frameCount % 30 == 0)
		{
			System.GC.Collect ();
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape nearly stops game time but leaves pauseFlag false, so the pause-menu buttons
			// stay inactive.
			stoptimeScale();
			quitPanel.SetActive(true);
		}
		
		if(globalController.startgame==true)
		{
			gamescene_postxt.text = globalController.rankStr+"/5";
			
			gamescene_laptxt.text = (globalController.lapNnum + " / " + globalController.maxLap);			
			
			// The timer counts from the moment thirdCount records startTime.
			globalController.timer = Time.time - startTime;
			if(globalController.wrongWay)
			{
				wrongwayobject.SetActive(true);
			}else
			{
				wrongwayobject.SetActive(false);
			}

		}

		// Emission is speed times 6, clamped to 1..60, so speed 4 gives 24 and speed 15 hits the
		// 60 cap.
		currentEmisionToSet=globalController.currentSpeed * 6;
		if(currentEmisionToSet >gameMaxEmision)
		{
			currentEmisionToSet=gameMaxEmision;
		}
		if(currentEmisionToSet < gameMinEmision)
		{
			currentEmisionToSet=gameMinEmision;
		}
		leftSideEmiter.maxEmission=currentEmisionToSet;
		rightSideEmiter.maxEmission=currentEmisionToSet;	
		// set rotation angle
		boatXangle=playerBoat.transform.localEulerAngles.x;
		boatZangle=playerBoat.transform.localEulerAngles.z;
		
		// Euler angles come back in 0..360, so values between 30 and 330 are tilted more than 30
		// degrees; they snap to the nearer limit, e.g. 100 becomes 30 and 300 becomes 330.
		if( boatXangle >30 && boatXangle<330)
		{
			
			if( (boatXangle-30) > (330-boatXangle))
			{
				boatXangle=330f;
			}else
			{
				boatXangle=30f;
			}
		}	else
		{
			boatXangle = boatXangle;
		}
		
		if( boatZangle >30 && boatZangle<330)
		{
			
			if( (boatZangle-30) > (330-boatZangle))
			{
				boatZangle=330f;
			}else
			{
				boatZangle=30f;
			}
		}	else
		{
			boatZangle = boatZangle;
		}
		// Y is kept from the current local angles, and the clamped x and z are applied as a world
		// rotation.
		playerBoat.transform.rotation =Quaternion.Euler(boatXangle, playerBoat.transform.localEulerAngles.y , boatZangle);
		
	}

	void Awake () {
		GameObject globalControllerObj = GameObject.FindWithTag ("GlobalController");
		if (globalControllerObj != null) {
			globalController = globalControllerObj.GetComponent<GlobalController>();
		}

		globalController.startboat=false;
		// One lap per race; a lapNnum beyond this ends the race in CompetitorManager.
		globalController.maxLap=1;

		if(globalController.selectedTrack == 1) {
			Instantiate (track1, trackpos, Quaternion.identity);
			globalController.maxWayPoint=61;
			// Each track sets maxWayPoint, which lap counting compares against the last road
			// collider's number, and a range for the opponents' lap times.
			setOponentCarDetails(100, 120);
		}
		if(globalController.selectedTrack == 2) {
			Instantiate (track2, trackpos, Quaternion.identity);
			globalController.maxWayPoint=51;
			setOponentCarDetails(150, 160);
		}
		if(globalController.selectedTrack == 3) {
			Instantiate (track3, trackpos, Quaternion.identity);
			globalController.maxWayPoint=27;	
			setOponentCarDetails(100, 110);
		}
		if(globalController.selectedTrack == 4) {
			globalController.maxWayPoint=24;
			Instantiate (track4, trackpos, Quaternion.identity);
			setOponentCarDetails(115, 130);
		}
		if(globalController.selectedTrack == 5) {
			globalController.maxWayPoint=35;
			Instantiate (track5, trackpos, Quaternion.identity);
			setOponentCarDetails(120, 130);
		}
	}
	
	//ready state functions
	private void firstCount()
	{
		// Countdown textures are shown from index 2 down to 0, so the array needs at least three
		// entries.
		readystate.texture = startgametexture2d_Arr[2];
	
		Invoke("secondCount",1f);
	}
	private void secondCount()
	{
		readystate.texture = startgametexture2d_Arr[1];
		Invoke("goCount",1f);
	}
	private void goCount()
	{		
		readystate.texture = startgametexture2d_Arr[0];
		Invoke("thirdCount",1f);
	}
	
	/// <summary>
	/// Ends the countdown: hides the ready texture, starts the opponents through startboat and the
	/// player through startgame, and starts the timer.
	/// </summary>
	private void thirdCount()
	{
		readystate.enabled = false;
		globalController.startboat=true;
		globalController.startgame=true;	
		startTime=Time.time;
		waterEmiter.SetActive(true);
	}
	
	// pos and other opposition 
	
	public int getRandomNumber(int mintime, int maxtime) 
	{
		return UnityEngine.Random.Range(mintime, maxtime);
	}
	
	private void setOponentCarDetails(int mintime, int maxtime)
	{
		// rider 1
		globalController.loopTimeArr[0] = getRandomNumber(mintime, maxtime);
		globalController.bikePathArr[0] = "BoatPath1";

		// rider 2
		globalController.loopTimeArr[1] = assignRandomNumber(1, mintime, maxtime);
		globalController.bikePathArr[1] = "BoatPath2";
		
		// rider 3
		globalController.loopTimeArr[2] = assignRandomNumber(2, mintime, maxtime);
		globalController.bikePathArr[2] = "BoatPath3";
		
		// rider 4
		globalController.loopTimeArr[3] = assignRandomNumber(3, mintime, maxtime);
		globalController.bikePathArr[3] = "BoatPath4";
		
		// Each opponent's expected race time is its lap time times maxLap, saved beside the
		// player's time under Player E.
		PlayerPrefs.SetString("Player A", ""+ (globalController.loopTimeArr[0] * globalController.maxLap));
		PlayerPrefs.SetString("Player B", ""+ (globalController.loopTimeArr[1] * globalController.maxLap));
		PlayerPrefs.SetString("Player C", ""+ (globalController.loopTimeArr[2] * globalController.maxLap));
		PlayerPrefs.SetString("Player D", ""+ (globalController.loopTimeArr[3] * globalController.maxLap));
	}
	
	/// <summary>
	/// Rerolls until the value differs from loopTimeArr[0..arr_size-1]; with mintime 150 and
	/// maxtime 160 only the ten values 150..159 exist, which is enough for four distinct picks.
	/// </summary>
	public int assignRandomNumber(int arr_size,int mintime, int maxtime) 
	{
		int ran_num;
		while(true)
		{
			ran_num = getRandomNumber(mintime,maxtime);
			bool val=false;
			for(int j=0;j<arr_size;j++)
			{
				if(globalController.loopTimeArr[j] == ran_num)
				{
					val=true;
				}
			}
			if(val == false)
			{
				break;
			}
		}
		return ran_num;
	}
	
	private void stoptimeScale()
	{
		Time.timeScale = 0.000001f;
	}
	public void pauseMenuRestartBtn()
	{
		if(pauseFlag == true)
		{			
			Time.timeScale=1f;
			btnClicked=true;
			pauseFlag=false;
			PauseAlertBox.SetActive(false);
			setPlayerPrefPausePanelOpened_Val("no");
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	public void pauseMenuResumeBtn()
	{
		if(pauseFlag == true)
		{
			// Cancels a pending freeze if resume comes within the 0.5 s delay set by the pause
			// button.
			CancelInvoke("stoptimeScale");
			Time.timeScale=1f;
			btnClicked=true;
			pauseFlag=false;
			PauseAlertBox.SetActive(false);
			setPlayerPrefPausePanelOpened_Val("no");
		}
	}
	public void pauseMenuHomeBtn()
	{		
		if(pauseFlag == true)
		{
			Time.timeScale=1f;
			btnClicked=true;
			pauseFlag=false;
			PauseAlertBox.SetActive(false);
			setPlayerPrefPausePanelOpened_Val("no");
			Application.LoadLevel(0);
		}
	}
	
	public void gamescene_pausebtnClick()
	{
		Debug.Log("pause flag=====>"+pauseFlag);
		if(pauseFlag == false)
		{			
			btnClicked=true;
			pauseFlag=true;
			PauseAlertBox.SetActive(true);
			setPlayerPrefPausePanelOpened_Val("yes");
			// The freeze waits 0.5 s after the panel appears.
			Invoke("stoptimeScale",0.5f);
		}
	}//end
	
	private void setPlayerPrefPausePanelOpened_Val(string isOpened)
	{
		PlayerPrefs.SetString("pause_panel_open",isOpened);
	}

	public void breakbtn_pressed()
	{
		if(pauseFlag == false)
		{
			// Reverse is engaged only while not paused, but release clears it in every case.
			globalController.reverseBool=true;
		}
	}

	public void breakbtn_release()
	{
		globalController.reverseBool=false;
	}

	public void update_speed_text()
	{
		gamescene_boat_speed_txt.text = string.Empty + globalController.currentSpeed;

		//Timer
		float minutes = Mathf.Floor (globalController.timer / 60);
		// Example: timer 125.7 gives minutes 2 and sec 5, shown as 02:05.
		float sec = Mathf.FloorToInt(globalController.timer % 60);
		string minutesString = string.Empty;
		string secString = string.Empty;
		
		
		if(minutes < 10)
		{
			minutesString  ="0"+minutes.ToString();
		}else
		{
			minutesString = minutes.ToString();
		}
		
		if(sec < 10)
		{
			secString = "0"+Mathf.RoundToInt(sec).ToString();
		}else
		{
			secString =Mathf.RoundToInt(sec).ToString();
		}
		gamescene_lap_time_txt.text = minutesString + ":" + secString;
	}
	
	////you lose function
	public void gameoverRestartBtn()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
	public void gameoverHomeBtn()
	{
		Application.LoadLevel(0);
	}
	
	public void quitpanel_quit_click()
	{
		Application.Quit();
	}
	
	public void quitpanel_cancel_click()
	{
		quitPanel.SetActive(false);
		Time.timeScale=1;
		// Resume acts only if the pause panel was also open, since Escape alone does not set
		// pauseFlag.
		pauseMenuResumeBtn();
	}
}
