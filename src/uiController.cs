/*
 * Drives a Unity menu scene built from panels: home, track chooser, boat customizer, unlock
 * prompt, coin store with purchase confirmation, player-name entry, statistics and quit. Panels
 * are switched by toggling GameObjects active. Fields hold bool flags and index counters, so slide
 * buttons know which item is showing and ignore input while a prompt is open. Progress lives in
 * PlayerPrefs as strings: the coin balance under "coins", a lock state per track or boat id, the
 * player name and the sound switch. Start must run first, because it fills the lookup tables that
 * resetPanels and every slide method index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
public class uiController : MonoBehaviour {
	/// <summary>
	/// Found in Start by the "GlobalController" tag. It receives the selected track and boat,
	/// supplies billing product ids and takes the rider animation flag. Later calls use it without
	/// a null check.
	/// </summary>
	private GlobalController globalController;
	public GameObject homeScenePannel;
	public GameObject internetDialog_panel;
	public GameObject quit_panel;
	public GameObject home_panel_bgosund_obj;
	public Image homepanel_bg_sound_img;
	/// <summary>
	/// Index 0 is the sound-on sprite and index 1 the sound-off sprite, in both Start and
	/// manageSound.
	/// </summary>
	public Sprite[] homepanel_bg_sound_img_arr;

	public GameObject loadingPannel;

	public GameObject trackchoosePanel;
	public GameObject lockImage;

	public GameObject CoinStorePanel;

	public GameObject purchaseConfirmPanel;

//	customize panels
	public GameObject customize_panel;
	public Text custmize_rider_pnl_cointxt;
	public Button custmize_rider_pnl_buybtn;

	public GameObject custmize_rider_pnl_boatimg_obj;
	public GameObject custmize_rider_pnl_watersplash_obj;

	public GameObject unlockPanel;
	public GameObject savenamePanel;
	public Image unlockpanel_unlockimagebtn;
	public Sprite unlockpanel_coinstoreSprite;
	
	/// <summary>
	/// Coin balance parsed when the unlock panel opens. The unlock button subtracts the price from
	/// this snapshot instead of reading PlayerPrefs again.
	/// </summary>
	int myEarned_coins;
	public Text unlockpanel_unlocktext;
	public Text unlockpanel_cointxt;

	public InputField savenamepanel_nametxtfield;
	public Text savenamepanel_txtmsg;
	private bool issavepanelopned = false;

//	rider customization panel
	public Image boatImage;
	public Text boatspeedtxt;
	public Text boatpricetxt;
	public Text boat_nametxt;
	public Text boat_powertxt;
	public GameObject boatlockImage;
	int boatprice;
	public Sprite[] boatimgarr;
	/// <summary>
	/// Parallel tables indexed by boat_Counter, six entries each; entry i of every array describes
	/// the same boat.
	/// </summary>
	string[] boat_speed_arr;
	string[] boat_price_arr;
	string[] boatid_arr;
	string[] boat_power_arr;
	string[] boat_name_arr;

	public Sprite[] trackimgarr;
	/// <summary>
	/// Parallel tables indexed by counter, five tracks each. The ids double as PlayerPrefs keys
	/// holding "lock" or "unlock".
	/// </summary>
	string[] distance_arr;
	string[] price_arr;
	string[] trackid_arr;

//	coin store panel
	public Sprite[] coinStoreImgarr;
	/// <summary>
	/// Coin packs indexed by coin_counter, three entries each. After a successful purchase the
	/// coin_arr amount is added to the balance.
	/// </summary>
	string[] coin_price_arr;
	string[] coin_arr;	
	bool isPurchaseConfirmPanelOpened = false;
	public Image coinStore_img;
	public Text cointxt;
	public Text coinpricetxt;
	public Text coinPurchaseConfirmtxt;


// Statistic Panel
	public GameObject statisticPanel;
	public Text ranktxtname1;
	public Text ranktxtname2;
	public Text ranktxtname3;
	public Text ranktxtname4;
	public Text ranktxtname5;

	public Text ranktxtsec1;
	public Text ranktxtsec2;
	public Text ranktxtsec3;
	public Text ranktxtsec4;
	public Text ranktxtsec5;

	public AudioClip typingSound;
	bool isStatisticPanelOpened = false;
// Statistic Panel

	public AsyncOperation loadOp;
	public Image fullLoadingImg;
	
	
	public Image trackImage;
	public Text distancetxt;
	public Text pricetxt;
	/// <summary>
	/// Set by whichever slide method ran last, track or boat. Both play buttons therefore read the
	/// lock state of the item last shown on either panel.
	/// </summary>
	bool isitLocked;
	/// <summary>
	/// Either "boat" or "track"; it tells the unlock button which price, id table and lock image to
	/// use.
	/// </summary>
	string fromwhomCalled = "";
	bool isunlockpanelOpened = false;
	int roadprice;
	/// <summary>
	/// True when the balance is below the price. The unlock button then opens the coin store
	/// instead of spending coins.
	/// </summary>
	bool unlockpanel_diverttoCoinstore = false;
	/// <summary>
	/// Current track index, 0 to 4; boat_Counter runs 0 to 5 and coin_counter 0 to 2.
	/// </summary>
	int counter;
	int boat_Counter;
	int coin_counter;
	
	void Start () {	
				// Sound defaults to on when the key has never been written.
				string isSoundOn=PlayerPrefs.GetString("soundonoff","on");
		if(isSoundOn=="on")
		{
			home_panel_bgosund_obj.GetComponent<AudioSource>().Play();		
			homepanel_bg_sound_img.sprite=homepanel_bg_sound_img_arr[0];		
		}
		else
		{
			home_panel_bgosund_obj.GetComponent<AudioSource>().Pause();
			homepanel_bg_sound_img.sprite=homepanel_bg_sound_img_arr[1];		
		}
		loadOp=null;		
		GameObject uiController = GameObject.FindWithTag("GlobalController");
		if (uiController != null)
		{
			globalController= uiController.GetComponent<GlobalController>();
		} 		
		// These tables must be filled before resetPanels below, which reads element 0 of several
		// of them.
		distance_arr=new string[]{"100KM","200KM","150KM","170KM","180KM"};	
		price_arr=new string[]{"FREE","FREE","2000","3000","4000"};	
		trackid_arr=new string[]{"t1","t2","t3","t4","t5"};
									 
		boat_speed_arr=new string[]{"180","190","200","210","220","230"};
		boat_price_arr=new string[]{"FREE","FREE","11","22","33","44"};
		boatid_arr=new string[]{"b1","b2","b3","b4","b5","b6"};
		boat_power_arr=new string[]{"100 hp","120 hp","130 hp","135 hp","140 hp","145 hp"};
		boat_name_arr=new string[]{"SMR","Swing set","joyride","sparrow","fosseys","sea hawk"};
		// Every start writes "unlock" for all five track ids and six boat ids. After Start, the
		// lookups in the slide methods therefore find "unlock" for each of them.
		PlayerPrefs.SetString("t1","unlock");
		PlayerPrefs.SetString("t2","unlock");
		PlayerPrefs.SetString("t3","unlock");
		PlayerPrefs.SetString("t4","unlock");
		PlayerPrefs.SetString("t5","unlock");
		
		PlayerPrefs.SetString("b1","unlock");
		PlayerPrefs.SetString("b2","unlock");
		PlayerPrefs.SetString("b3","unlock");
		PlayerPrefs.SetString("b4","unlock");
		PlayerPrefs.SetString("b5","unlock");
		PlayerPrefs.SetString("b6","unlock");
		coin_price_arr=new string[]{"0.99","1.99","3.99"};		
		coin_arr=new string[]{"1000","5000","10000"};		
		resetPanels();
		string namestr=PlayerPrefs.GetString("myname", string.Empty);
		Debug.Log("my name   ====>"+namestr);
		// A blank or whitespace-only stored name opens the name prompt on top of the home panel.
		if(namestr.Trim().Length<=0)
		{			
			openSaveNamePanel();		
		}	
	  }	
	
	void Update () {
	// Escape only shows the quit panel; quitting happens through its button.
	if(Input.GetKeyDown(KeyCode.Escape))
		{			
			quit_panel.SetActive(true);
		}	
		 
	}	
	// ==========================	Home Panel =====================
	public void play()
	{
		loadingPannel.SetActive(true);			
		Debug.Log("i m track btn");
		// Build scene 3 is loaded by index right after the loading panel is shown.
		Application.LoadLevel(3);
	}
	public void customise()
	{
		homeScenePannel.SetActive(false);
		loadingPannel.SetActive(false);
		openChooseBoatTrackPanel();
	}
	public void coinStore()
	{
		openCoinStorePanel();
	}
	public void exit()
	{
		Application.Quit();
	}	
	// ==========================	Home Panel =====================

	// ==========================	Track Chooser Panel =====================
	public void leftslide()
	{
		if(!isunlockpanelOpened)
		{		
		// Wraparound: at index 0 the counter is set to 5 and the else branch decrements it to 4,
		// the last track. Otherwise it just steps back one.
		if(counter<=0)
		{
			counter=5;
		}
		if(counter<=0)
		{
			counter=0;
		}
		else
		{
			counter--;
			trackImage.sprite=trackimgarr[counter];
			distancetxt.text="DIST : "+distance_arr[counter];
			// A missing key reads as "lock". A locked track has its price parsed into roadprice
			// for the unlock prompt.
			if(PlayerPrefs.GetString(trackid_arr[counter],"lock").Equals("lock"))
			{
				lockImage.SetActive(true);
				pricetxt.text="PRICE : $"+price_arr[counter];
				isitLocked=true;
				roadprice=int.Parse(price_arr[counter]);	
			}
			else
			{
				lockImage.SetActive(false);
				pricetxt.text="PRICE : FREE";
				isitLocked=false;	
				roadprice=0;		
			}			
		}
		}
	}
	public void rightslide()
	{
		if(!isunlockpanelOpened)
		{
			// At index 4 the counter becomes -1 and the increment lands on 0, wrapping to the
			// first track.
			if(counter>=4)
			{
				counter=-1;
			}
			if(counter>=4)
			{
				counter=4;
			}
			else
			{
				counter++;
				trackImage.sprite=trackimgarr[counter];
				distancetxt.text="DIST : "+distance_arr[counter];
				if(PlayerPrefs.GetString(trackid_arr[counter],"lock").Equals("lock"))
				{
					lockImage.SetActive(true);
					pricetxt.text="PRICE : $"+price_arr[counter];
					isitLocked=true;
					roadprice=int.Parse(price_arr[counter]);	
				}
				else
				{
					lockImage.SetActive(false);
					pricetxt.text="PRICE : FREE";
					isitLocked=false;	
					roadprice=0;
				}
			}
		}
	}
	public void trackPlayBtnClick()
	{		
		if(!isitLocked)
		{			
			// selectedTrack is 1-based: index 0 is saved as track 1.
			globalController.selectedTrack=counter+1;
			PlayerPrefs.SetInt("selectedtrack",counter+1);
			Debug.Log("i m track btn");	
			// Tracks 3 to 5 (indices 2 to 4) need network reachability. Without it the internet
			// dialog opens and the chooser stays up.
			if(globalController.selectedTrack>2)
			{
				if(check_internet_availability())
				{
					trackchoosePanel.SetActive(false);
					loadingPannel.SetActive(true);			
					Application.LoadLevel(3);
				}
				else
				{
					open_internet_dialog();
				}
			}
			else
			{
				trackchoosePanel.SetActive(false);
				loadingPannel.SetActive(true);			
				Application.LoadLevel(3);
			}
		}
		else
		{
			// A locked track opens the unlock prompt instead of loading.
			openUnlockPanel("track");		
		}
		
		
		
	}
	public void trackBackBtnClick()
	{
		resetPanels();	
	}
	// ==========================	Track Chooser Panel =====================

	public void resetPanels()
	{
		counter=0;
		boat_Counter=0;
		coin_counter=0;
		//	Home Screen Panels
		quit_panel.SetActive(false);
		homeScenePannel.SetActive(true);
		loadingPannel.SetActive(false);
		internetDialog_panel.SetActive(false);
		//	Home Screen Panels



		trackchoosePanel.SetActive(false);
		lockImage.SetActive(false);
		pricetxt.text="PRICE : FREE";
		distancetxt.text="DIST : "+distance_arr[0];		
		
		trackImage.sprite=trackimgarr[0];
		
		unlockPanel.SetActive(false);
		savenamePanel.SetActive(false);
		isitLocked=false;
		isunlockpanelOpened=false;
		unlockpanel_diverttoCoinstore=false;
		issavepanelopned=false; 

		// rider customize pannel
		customize_panel.SetActive(false);
		boatlockImage.SetActive(false);
		custmize_rider_pnl_buybtn.gameObject.SetActive(false);
		boatpricetxt.text="PRICE : FREE";
		boatspeedtxt.text="SPEED : "+boat_speed_arr[0]+" KMPH";
		boat_nametxt.text="NAME : "+boat_name_arr[0].ToUpper();
		boat_powertxt.text="POWER : "+boat_power_arr[0];	
		boatImage.sprite=boatimgarr[0];
		// rider customize pannel

		// coin store pannel
		CoinStorePanel.SetActive(false);
		purchaseConfirmPanel.SetActive(false);
		isPurchaseConfirmPanelOpened=false;
		// The balance text shows "1" when no balance is stored, the same default used wherever
		// "coins" is read.
		cointxt.text=PlayerPrefs.GetString("coins","1");
		coinpricetxt.text="$"+coin_price_arr[0];		
		coinStore_img.sprite=coinStoreImgarr[0];
		// coin store pannel

		//  statistic panel
		statisticPanel.SetActive(false);
		isStatisticPanelOpened=false;
		//  statistic panel
	}	
	/// <summary>
	/// Prices come from boatprice or roadprice as the last slide left them. Example: balance "1"
	/// and roadprice 2000 gives 1 &lt; 2000. The button sprite then switches to the coin-store
	/// sprite, and pressing it diverts to the store.
	/// </summary>
	private void openUnlockPanel(string from_whom)
	{
		fromwhomCalled=from_whom;
		int earnedcoins=0;
		if(fromwhomCalled.Equals("boat"))
		{
			unlockpanel_unlocktext.text="Would you like to unlock with "+boatprice+" coins";
			earnedcoins=boatprice;
		}
		if(fromwhomCalled.Equals("track"))
		{
			unlockpanel_unlocktext.text="Would you like to unlock with "+roadprice+" coins";
			earnedcoins=roadprice;
		}
		myEarned_coins =int.Parse(PlayerPrefs.GetString("coins","1"));
		if(myEarned_coins<earnedcoins)
		{
			unlockpanel_unlockimagebtn.sprite=unlockpanel_coinstoreSprite;
			unlockpanel_diverttoCoinstore=true;
		}
		else
		{
			unlockpanel_diverttoCoinstore=false;			
		}

		unlockpanel_cointxt.text="$"+myEarned_coins;
		unlockPanel.SetActive(true);
		isunlockpanelOpened=true;		
	}

	public void unlockPanel_unlockbtnclicked()
	{
		if(!unlockpanel_diverttoCoinstore)
		{
			if(fromwhomCalled.Equals("boat"))
			{
				// Example: balance 5000 and boat price 22 stores "4978" and marks the current boat
				// id unlocked.
				int boatamount=myEarned_coins-boatprice;
				PlayerPrefs.SetString("coins",boatamount+string.Empty);	
				PlayerPrefs.SetString(boatid_arr[boat_Counter],"unlock");
				boatlockImage.SetActive(false);					
				unlockPanel.SetActive(false);
				isunlockpanelOpened=false;
				isitLocked=false;
			}
			// Both branches clear isitLocked, so the next play click goes straight to loading.
			if(fromwhomCalled.Equals("track"))
			{	
				int trackamount=myEarned_coins-roadprice;			
				PlayerPrefs.SetString("coins",trackamount+string.Empty);				
				PlayerPrefs.SetString(trackid_arr[counter],"unlock");				
				lockImage.SetActive(false);
				unlockPanel.SetActive(false);
				isunlockpanelOpened=false;
				isitLocked=false;
			}
		}
		else
		{
			// Not enough coins: the prompt and the track chooser close, then the coin store opens.
			unlockPanel.SetActive(false);
			isunlockpanelOpened=false;
			trackchoosePanel.SetActive(false);
			openCoinStorePanel();
		}

	}
	public void unlockPanel_cancelbtnclicked()
	{
		unlockPanel.SetActive(false);
		isunlockpanelOpened=false;
	}

	// ==========================	Save Name Panel =====================	
	public void openSaveNamePanel()
	{
		savenamePanel.SetActive(true);
		issavepanelopned=true;		
	}
	public void savenamepanel_savebtnClick()
	{
		string nameStr=savenamepanel_nametxtfield.text;
		// Empty or whitespace-only input keeps the panel open with a message. Otherwise the
		// trimmed name is stored.
		if(nameStr.Trim().Length<=0)
		{
			savenamepanel_txtmsg.text="Player name can not be empty";
		}
		else
		{
			PlayerPrefs.SetString("myname",savenamepanel_nametxtfield.text.Trim());
			savenamePanel.SetActive(false);		
			issavepanelopned=false;
		}
		

	}
		// ==========================	Save Name Panel =====================





	// ==========================	Customize Panel =====================
	private void openChooseBoatTrackPanel()
	{
		Debug.Log("=========check_internet_availability==========="+check_internet_availability());
		customize_panel.SetActive(true);
		custmize_rider_pnl_cointxt.text="$"+PlayerPrefs.GetString("coins","1");		
	}
	public void customise_track_btnclick()
	{ 		
		// Both tab buttons are ignored while the unlock prompt is open.
		if(!isunlockpanelOpened)
		{
			customize_panel.SetActive(false);
			trackchoosePanel.SetActive(true);	
		}
		
	}
	public void customise_rider_btnclick()
	{		
		if(!isunlockpanelOpened)
		{
			customize_panel.SetActive(true);
			trackchoosePanel.SetActive(false);		
		}
	}



	public void openBoatChoosePanel()
	{	
	}

	public void boatpanel_leftslide()
	{
		Debug.Log("================left slide");
		if(!isunlockpanelOpened)
		{
			
			// Same wrap as leftslide: at 0 the counter becomes 6 and is decremented to 5, the last
			// boat.
			if(boat_Counter<=0)
			{
				boat_Counter=6;
			}
			if(boat_Counter<=0)
			{
				boat_Counter=0;
			}
			else
			{
				boat_Counter--;				
				custmize_rider_pnl_boatimg_obj.SetActive(false);
				custmize_rider_pnl_watersplash_obj.SetActive(false);								
				boatImage.sprite=boatimgarr[boat_Counter];
				custmize_rider_pnl_boatimg_obj.SetActive(true);
				custmize_rider_pnl_watersplash_obj.SetActive(true);
				boatspeedtxt.text="SPEED : "+boat_speed_arr[boat_Counter]+" KMPH";
				boat_nametxt.text="NAME : "+boat_name_arr[boat_Counter].ToUpper();
				boat_powertxt.text="POWER : "+boat_power_arr[boat_Counter];
				if(PlayerPrefs.GetString(boatid_arr[boat_Counter],"lock").Equals("lock"))
				{
					// A locked boat shows the buy button, and its price is parsed into boatprice
					// for the unlock prompt.
					boatlockImage.SetActive(true);
					custmize_rider_pnl_buybtn.gameObject.SetActive(true);				
					boatpricetxt.text="PRICE : $"+boat_price_arr[boat_Counter];
					isitLocked=true;
					boatprice=int.Parse(boat_price_arr[boat_Counter]);
				}
				else
				{
					boatlockImage.SetActive(false);
					custmize_rider_pnl_buybtn.gameObject.SetActive(false);
					boatpricetxt.text="PRICE : FREE";
					isitLocked=false;		
					boatprice=0;			
				}
			}	
			Debug.Log("BOAT right PRICE==>"+boatprice);
		}				
	}	
	public void boatpanel_rightslide()
	{
		if(!isunlockpanelOpened)
		{
			// At 5 the counter becomes -1 and the increment lands on 0.
			if(boat_Counter>=5)
			{
				boat_Counter=-1;
			}
			if(boat_Counter>=5)
			{
				boat_Counter=5;
			}
			else
			{
				boat_Counter++;		
				custmize_rider_pnl_boatimg_obj.SetActive(false);
				custmize_rider_pnl_watersplash_obj.SetActive(false);								
				boatImage.sprite=boatimgarr[boat_Counter];
				custmize_rider_pnl_boatimg_obj.SetActive(true);
				custmize_rider_pnl_watersplash_obj.SetActive(true);
				boatspeedtxt.text="SPEED : "+boat_speed_arr[boat_Counter]+" KMPH";
				boat_nametxt.text="NAME : "+boat_name_arr[boat_Counter].ToUpper();
				boat_powertxt.text="POWER : "+boat_power_arr[boat_Counter];
				if(PlayerPrefs.GetString(boatid_arr[boat_Counter],"lock").Equals("lock"))
				{
					boatlockImage.SetActive(true);				
					custmize_rider_pnl_buybtn.gameObject.SetActive(true);				
					boatpricetxt.text="PRICE : $"+boat_price_arr[boat_Counter];					
					isitLocked=true;
					boatprice=int.Parse(boat_price_arr[boat_Counter]);
				}
				else
				{
					boatlockImage.SetActive(false);
					custmize_rider_pnl_buybtn.gameObject.SetActive(false);					
					boatpricetxt.text="PRICE : FREE";
					isitLocked=false;	
					boatprice=0;				
				}
				Debug.Log("BOAT  left PRICE==>"+boatprice);
			}	
			
		}
	}
	public void boat_PlayBtnClick()
	{
		Debug.Log("im boat btn");
		if(!isitLocked)
		{			
			// Unlike the track, selectedBoat is 0-based. The speed saved is parsed from the table;
			// for example, index 2 saves 200.
			globalController.selectedBoat=boat_Counter;
			PlayerPrefs.SetInt("selectedboat",boat_Counter);
			PlayerPrefs.SetInt("selectedboatspeed",int.Parse(boat_speed_arr[boat_Counter]));
			Debug.Log("i m boat btn===>"+PlayerPrefs.GetInt("selectedboat",9999));	
			// Boats at index 3 and above need network reachability.
			if(globalController.selectedBoat>2)
			{
				if(check_internet_availability())
				{
					customize_panel.SetActive(false);
					loadingPannel.SetActive(true);			
					Application.LoadLevel(3);
				}
				else
				{
					open_internet_dialog();
				}
			}
			else
			{
				customize_panel.SetActive(false);
				loadingPannel.SetActive(true);			
				Application.LoadLevel(3);
			}			
		}
		else
		{
			Debug.Log("else");
			openUnlockPanel("boat");
		}
	}
	public void boatpanel_BackBtnClick()
	{
		resetPanels();
	}
		// ==========================  Customize Panel =====================


		// ==========================  Customize Panel  Rider Buy Button clicked =====================
	public void customize_panel_rider_buy_btn()
	{
		// The buy button opens the same prompt that a locked boat's play button opens.
		openUnlockPanel("boat");
	}
		// ==========================  Customize Panel  Rider Buy Button clicked =====================

	// ==========================	Coin Store Panel =====================

	public void openCoinStorePanel()
	{	
		// The balance is refreshed before showing, since unlocking or purchasing may have changed
		// it.
		cointxt.text=PlayerPrefs.GetString("coins","1");	
		CoinStorePanel.SetActive(true);		
	}

	public void coinstore_leftslide()
	{
		if(!isPurchaseConfirmPanelOpened)
		{
			
			// The three packs wrap the same way: 0 goes to 3 and is then decremented to 2.
			if(coin_counter<=0)
			{
				coin_counter=3;
			}
			if(coin_counter<=0)
			{
				coin_counter=0;
			}
			else
			{
				coin_counter--;		
				coinStore_img.sprite=coinStoreImgarr[coin_counter];
				coinpricetxt.text="$"+coin_price_arr[coin_counter];
			}	
					
		}
	}
	public void coinstore_rightslide()
	{
		if(!isPurchaseConfirmPanelOpened)
		{
			if(coin_counter>=2)
			{
				coin_counter=-1;
			}
			if(coin_counter>=2)
			{
				coin_counter=2;
			}
			else
			{
				coin_counter++;	
				coinStore_img.sprite=coinStoreImgarr[coin_counter];
				coinpricetxt.text="$"+coin_price_arr[coin_counter];			
			}			
		}
	}
	public void coinstore_purchaseBtnClicked()
	{
		// The flag freezes the slide buttons, so coin_counter still names the pack being confirmed
		// when yes is pressed.
		isPurchaseConfirmPanelOpened=true;
		coinPurchaseConfirmtxt.text="Would you like to purchase "+coin_arr[coin_counter]+" Coins?";	
		purchaseConfirmPanel.SetActive(true);
		
	}
	// ==========================	Coin Store Panel =====================

	// ==========================	Purchase Confirm Panel =====================

	public void purchaseConfirmPanel_yesBtnClicked()
	{
		// Uses the product id at the same index as the pack, and only a true return credits coins.
		// Example: balance "1200" plus pack "5000" stores "6200". On false the confirm panel stays
		// open with a failure message.
		if(InShopBilling.Buy(globalController.productIdArray[coin_counter]))
		{
			int coins=int.Parse(PlayerPrefs.GetString("coins","1"))+int.Parse(coin_arr[coin_counter]);
			PlayerPrefs.SetString("coins",coins+string.Empty);
			cointxt.text=coins+string.Empty;
			purchaseConfirmPanel_noBtnClicked();
		}
		else
		{
			coinPurchaseConfirmtxt.text="Purchase failed.";
		}
	}

	public void purchaseConfirmPanel_noBtnClicked()
	{
		isPurchaseConfirmPanelOpened=false;
		purchaseConfirmPanel.SetActive(false);		
	}
	
	// ==========================	Purchase Confirm Panel =====================
	public void coinstore_cancelBtnClicked()
	{
		resetPanels();
	}


		// ==========================	Reset Player Pref  =====================
	public void resetPlayerPref()
	{
		// Deletes every key, including coins, name, sound and unlock flags. Ids then read as
		// "lock" until the next Start writes them again.
		PlayerPrefs.DeleteAll();
	}
		// ==========================	Reset Player Pref  =====================

		// ==========================	 Statistic  =====================
	public void statisticBtn_Clicked()
	{
		showStatisticPanel();			
		isStatisticPanelOpened=true;
	}
	public void showStatisticPanel()
	{
		statisticPanel.SetActive(true);
		ranktxtname1.text=string.Empty;
		ranktxtname2.text=string.Empty;
		ranktxtname3.text=string.Empty;
		ranktxtname4.text=string.Empty;
		ranktxtname5.text=string.Empty;

		ranktxtsec1.text=string.Empty;
		ranktxtsec2.text=string.Empty;
		ranktxtsec3.text=string.Empty;
		ranktxtsec4.text=string.Empty;
		ranktxtsec5.text=string.Empty;
		// Typing starts after 2.2 seconds. statisticBtn_Clicked sets the open flag right after
		// this call, before the delayed method checks it.
		Invoke("startTypingAnimation",2.2f);
	}
	public void statisticBackBtn_Clicked()
	{
		// Stops a running TypeText coroutine. Clearing the flag also keeps a still-pending
		// startTypingAnimation from starting one.
		StopAllCoroutines();
		isStatisticPanelOpened=false;
		resetPanels();
	}
	public void statistic_playBtn_Clicked()
	{
		statisticPanel.SetActive(false);
		loadingPannel.SetActive(true);	
		isStatisticPanelOpened=false;					
		Application.LoadLevel(3);
	}
			// ==========================	 Statistic  =====================

			// ==========================	 Statistic Type text Animation  =====================
    private void startTypingAnimation()
	{	
			// Scores are read as strings under five fixed keys and default to "0"; int.Parse
			// throws on non-numeric values.
			Dictionary<string,int> scoreTable = new Dictionary<string,int>();
				scoreTable.Add("Player A",int.Parse(PlayerPrefs.GetString("Player A","0")));			
				scoreTable.Add("Player B",int.Parse(PlayerPrefs.GetString("Player B","0")));			
				scoreTable.Add("Player C",int.Parse(PlayerPrefs.GetString("Player C","0")));			
				scoreTable.Add("Player D",int.Parse(PlayerPrefs.GetString("Player D","0")));			
				scoreTable.Add("Player E",int.Parse(PlayerPrefs.GetString("Player E","0")));
			string rankdetailsstring=string.Empty;			
			// Ascending order puts the lowest seconds first, so the top row holds the smallest
			// time. Example: "Player E" 40 and "Player A" 55 puts E first.
			var items = from pair in scoreTable orderby pair.Value ascending select pair;			
				foreach (KeyValuePair<string,int>pair in items)  
			{
					// The "Player E" entry is shown under the stored player name, or "you" if none
					// is stored. It also sets the rider animation flag.
					if(pair.Key.ToString().Equals("Player E"))
					{
						 globalController.startRiderJoySorrowAnimation=true;
						// Each entry becomes "name@seconds Sec#": '@' splits the name from the
						// time, and '#' ends the row for TypeText.
						rankdetailsstring+=PlayerPrefs.GetString("myname","you").Trim()+addBlankSpce(PlayerPrefs.GetString("myname","you").Trim())+pair.Value+" Sec#";
					}
					else
					{
						rankdetailsstring+=pair.Key+addBlankSpce(pair.Key.ToString())+pair.Value+" Sec#";	
					}			
				}
				// Skipped if back was pressed during the 2.2 second delay.
				if(isStatisticPanelOpened)
				{
						StartCoroutine(TypeText(rankdetailsstring));	
				}	
				
	}  
	IEnumerator TypeText (string rankdetail) 
	{
		string soundPlayStatus=PlayerPrefs.GetString("soundonoff","on");
		float letterPause = 0.05F;		
			// Five rows ending in '#' split into six pieces. The last piece is empty, so its name
			// loop never runs and the fifth Text is the last one indexed.
			string[] rankdetails_arr=rankdetail.Split('#');			
		Text[] ranktxtname_arr={ranktxtname1,ranktxtname2,ranktxtname3,ranktxtname4,ranktxtname5};		
		Text[] ranktxtsec_arr={ranktxtsec1,ranktxtsec2,ranktxtsec3,ranktxtsec4,ranktxtsec5};		
		for (int j = 0; j < rankdetails_arr.Length;j++) 
			{
				string[] linetxt_arr=rankdetails_arr[j].Split('@');
				foreach (char letter in linetxt_arr[0].ToCharArray()) 
				{
					ranktxtname_arr[j].text += letter;
					// The sound setting is read once when typing starts, and a click plays for
					// each non-space letter.
					if(soundPlayStatus=="on" && letter!=' ')
					{
						audio.PlayOneShot(typingSound);
					}
					// Each letter waits 0.05 seconds; the 8 letters of "Player A" take 0.4
					// seconds.
					yield return new WaitForSeconds (letterPause);	
				}	
				if(linetxt_arr.Length>1)
				{
					foreach (char letter in linetxt_arr[1].ToCharArray()) 
					{
						ranktxtsec_arr[j].text += letter;
						if(soundPlayStatus=="on" && letter!=' ')
						{
							audio.PlayOneShot(typingSound);
						}
						yield return new WaitForSeconds (letterPause);	
					}	
				}			
			}				 
	}
	/// <summary>
	/// Ignores its argument and always returns the "@" separator that TypeText splits on.
	/// </summary>
	string addBlankSpce(string actualstr)
	{		
		return "@";
	}
			// ==========================	 Statistic Type text Animation  =====================


	private void OnGUI()
    {
        // Only logs the load progress; nothing is drawn. Start sets loadOp to null.
        if (loadOp!=null) 
        {
            string txt="Loading "+loadOp.progress+"%";
			Debug.Log(txt);			
        }
    } 
	/// <summary>
	/// Toggles the stored setting and makes the background music and icon match it.
	/// </summary>
	public void manageSound()
	{
		string isSoundOn=PlayerPrefs.GetString("soundonoff","on");
		if(isSoundOn=="on")
		{
			PlayerPrefs.SetString("soundonoff","off");
			home_panel_bgosund_obj.GetComponent<AudioSource>().Pause();
			homepanel_bg_sound_img.sprite=homepanel_bg_sound_img_arr[1];			
		}
		else
		{
			PlayerPrefs.SetString("soundonoff","on");
			home_panel_bgosund_obj.GetComponent<AudioSource>().Play();
			homepanel_bg_sound_img.sprite=homepanel_bg_sound_img_arr[0];
		}

	}

	public bool check_internet_availability()
	{
		// True for any reachability other than NotReachable, whether carrier data or a local
		// network.
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public void open_internet_dialog()
	{
		internetDialog_panel.SetActive(true);
	}
	public void	internet_dialog_ok_btn_click()
	{
		internetDialog_panel.SetActive(false);
	}

	public void quitpanel_quit_click()
	{
		Application.Quit();
	}
	public void quitpanel_cancel_click()
	{
		quit_panel.SetActive(false);
	}
	
}
