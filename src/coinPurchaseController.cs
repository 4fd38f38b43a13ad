using UnityEngine;

/// <summary>
/// Coin store. selectedPack indexes coinValueArray, productIdArray, coinPackTextureArray and
/// gameobj_arr, so all of them must cover every index it can reach.
/// </summary>
public class coinPurchaseController : MonoBehaviour
{
		//---Vars---
		private const string SKU = "sku";
		private const string SKU_AMMO = "sku_ammo_general";
		private const string SKU_MEDKIT = "sku_medkit_general";
		private const string SKU_SUBSCRIPTION = "sku_sub_general";
		private	GlobalController	globalController;				//global game controller object
		public	Texture2D	BackImg;
		public	Texture2D	PlayImg;
		public	GUITexture	backButton;							//back button object
		public	GUITexture	coinPackButton;						//coinPack image button object
		public	GUITexture	buyButton;							//buy button object
		public	GUITexture	leftButton;							//left button object
		public	GUITexture	rightButton;						//right button object
		public	GUITexture	loadingView;						//loading view object
		public	GUITexture	topPanelView;						//top panel view object
		public	GUITexture	bottomPanelView;					//bottom panel view object
		public	GUITexture	collectedCoins;						//collected coins object
		public	GUIText		coinText;							//coin text object
		public	GUIText		msgTxt;								//message text object
		public	GUITexture	yesButton;							//purchase popup yes button object
		public	GUITexture	noButton;							//purchase popup no button object
		public	GUITexture	purchaseView;						//purchase view object
		public	GUIText		purchaseText;						//purchase text object
		public	GUIText		coinStoreText;						//store test text object
		public	GUIText		totalCoinText;						//total coin text object
		public	GUIText		buyText;							//buy text object
		public	GameObject[]		gameobj_arr;					//array of game objects that has been taken for slide view
		public	GameObject	purchaseBox;						//purchase box gameobject instance
		public	GameObject	BackAlertBox;						//back alert box gameobject instance
		public	GUITexture	BackPanel;							//Back panel gameobject instance
		public	GUITexture	BackYesBtn;							//Back Yes button gameobject instance
		public	GUITexture	BackNoBtn;							//Back no button gameobject instance
		public	GUIText		BackTxt;							//Back back text gameobject instance
		/// <summary>
		/// Gates every tap branch. It is cleared just before leaving through BackNoBtn so no later
		/// tap is handled.
		/// </summary>
		private	bool		clickActive;						//boolean var to decide the back button is clicked or not
		private	bool		purchaseAlert;						//boolean var to decide if the purchase alert box is being displayed ir not
		private	bool		swipeActive;						//boolean var to decide the swiping tracker is active or not
		private	bool		BackAlert;							//boolean var to decide if the back alert box is being displayed or not
		private	float		swipeDirection;						//swipe direction
		private	Vector2	mouseStartPos;						//mouse position initially
		private	string		productIdStr;						//identification of the purchase product
		/// <summary>
		/// While true, every tap branch is blocked. It is reset in Start, in the offline branch and
		/// once the billing service has answered.
		/// </summary>
		private	bool		purchaseClicked;					//boolean var to decide the purchase is confirmed or not
		private	bool		_isInitialized;
		private string _label = string.Empty;					//for in-app text
		public GUITexture coinPurIconPackTexture1;										//slide menu background for limited package texture object
		public GUITexture coinPurIconPackTexture2;										//slide menu background for regular package texture object
		public GUITexture coinPurIconPackTexture3;										//slide menu background for premium package texture object
		private bool	slidenextbtnHit;				//variable to check if the next button is hit
		private bool	slideprevbtnHit;				//variable to check if the prev button is hit
		private bool 	IsNextBtnActive = true;			//next button is enabled
		private bool 	IsPrevBtnActive = true;			//prev button is enabled
		/// <summary>
		/// Cached once in Start. Arrow buttons bound selectedPack by this value, while swiping
		/// bounds it by coinPackTextureArray.Length.
		/// </summary>
		private int arrSize;		//size of the array which holds points/victory jelly for limited/regular/premium package
		/// <summary>
		/// In seconds. It is used both as the iTween duration and as the Invoke delay, so the
		/// buttons come back when the slide ends.
		/// </summary>
		int animationTime=1;		//animation time for slide
		//---


		//...........all the texture images are scaled according the device utilization...........//
		private void setTextureToAll()
		{
			// Panels are squares of side Screen.height centred on their position.
			topPanelView.pixelInset=new Rect(-Screen.height/2,-Screen.height/2,Screen.height,Screen.height);
			bottomPanelView.pixelInset=new Rect(-Screen.height/2,-Screen.height/2,Screen.height,Screen.height);
			// An x offset of 0 makes the back button extend right from its anchor, while -mSize
			// makes collectedCoins and buyButton extend left. With mSize 100, back spans x 0..100
			// and buy spans -100..0.
			backButton.pixelInset=new Rect(0,-globalController.mSize/2,globalController.mSize,globalController.mSize);
			collectedCoins.pixelInset=new Rect(-globalController.mSize,-globalController.mSize/2,globalController.mSize,globalController.mSize);
			buyButton.pixelInset=new Rect(-globalController.mSize,-globalController.mSize/2,globalController.mSize,globalController.mSize);
			
			coinPackButton.pixelInset=new Rect(-globalController.xlSize/2,-globalController.xlSize/2,globalController.xlSize,globalController.xlSize);
			coinPurIconPackTexture1.pixelInset = new Rect(-globalController.xlSize/2,-globalController.xlSize/2,globalController.xlSize,globalController.xlSize);		//slide menu background for limited package texture
			coinPurIconPackTexture2.pixelInset = new Rect(-globalController.xlSize/2,-globalController.xlSize/2,globalController.xlSize,globalController.xlSize);		//slide menu background for regular package texture
			coinPurIconPackTexture3.pixelInset = new Rect(-globalController.xlSize/2,-globalController.xlSize/2,globalController.xlSize,globalController.xlSize);		//slide menu background for premium package texture
			
			leftButton.pixelInset=new Rect(0,-globalController.lSize/2,globalController.lSize,globalController.lSize);
			rightButton.pixelInset=new Rect(-globalController.lSize,-globalController.lSize/2,globalController.lSize,globalController.lSize);
			
			yesButton.pixelInset=new Rect(-globalController.mSize/2,-globalController.mSize/2,globalController.mSize,globalController.mSize);
			noButton.pixelInset=new Rect(-globalController.mSize/2,-globalController.mSize/2,globalController.mSize,globalController.mSize);
			
			purchaseView.pixelInset=new Rect(-globalController.xlSize/2,-globalController.xlSize/2,globalController.xlSize,globalController.xlSize);
			
			BackPanel.pixelInset = new Rect(-globalController.xlSize/2,-globalController.xlSize/2,globalController.xlSize,globalController.xlSize);
			BackYesBtn.pixelInset=new Rect(-globalController.mSize/2,-globalController.mSize/2,globalController.mSize,globalController.mSize);
			BackNoBtn.pixelInset=new Rect(-globalController.mSize/2,-globalController.mSize/2,globalController.mSize,globalController.mSize);
			
			// Sized from the width, unlike the panels.
			loadingView.pixelInset=new Rect(-Screen.width/2,-Screen.width/2,Screen.width,Screen.width);
		}
		
		////--- text size dividing for tab/iphone---
		private void	setFontToAll ()
		{
				// Screens up to 640 pixels wide get roughly half the font sizes.
				if (Screen.width <= 640)
				{
						msgTxt.fontSize=35;
						buyText.fontSize=37;
						coinText.fontSize=40;
						purchaseText.fontSize=35;
						coinStoreText.fontSize=40;
						totalCoinText.fontSize=40;
						BackTxt.fontSize=40;
				}
				else
				{
						msgTxt.fontSize=75;
						buyText.fontSize=75;
						coinText.fontSize=80;
						purchaseText.fontSize=70;
						coinStoreText.fontSize=80;
						totalCoinText.fontSize=80;
						BackTxt.fontSize=80;
				}
		}
		
		//---start update of the Start scene---
		void	Start	()
		{
				//--step1: find the GlobalController game object and set the control to the globalController class object--
				GameObject gameControllerObject = GameObject.FindWithTag ("GlobalController");
				if (gameControllerObject != null)
				{
						globalController = gameControllerObject.GetComponent <GlobalController>();
				}

				// Each visit starts on the first pack, matching slide index 0.
				globalController.selectedPack=0;
				arrSize = gameobj_arr.Length;
				//--------------------------------------------------------------------------------------------------------
				
				msgTxt.text=string.Empty;
				purchaseClicked=false;
				clickActive=true;
				swipeActive=false;
				swipeDirection=0;
				mouseStartPos=Vector2.zero;
				
				loadingView.enabled=false;
				
				setTextureToAll();												//scale all the texture object to its appropriate size
				setFontToAll();
				
				purchaseBox.SetActive(false);
				purchaseAlert=false;
				
				BackAlertBox.SetActive(false);
				BackAlert=false;
				
				Invoke("setClickActive",1);
		}
		
		
		
		//---set back button active---
		private void	setClickActive	()
		{
				clickActive=true;
		}
		
		//---set next button active---
		private void	enanbleNextBtn	()
		{
				IsNextBtnActive=true;
		}
		
		//---set prev button active---
		private void	enanblePrevBtn	()
		{
				IsPrevBtnActive=true;
		}
		
		//---main update of the start scene---
		void	Update	()
		{
				if (Input.GetMouseButtonDown (0))
				{
						// Every press clears swipe state first, and then at most one branch runs.
						// With the purchase popup open only yes/no respond. With BackAlert set
						// only the back yes/no respond.
						swipeDirection=0;
						mouseStartPos=Vector2.zero;
						swipeActive=false;
						
						//---go back to previous scene---
						if	(clickActive && !purchaseClicked && !BackAlert && !purchaseAlert && backButton.HitTest(Input.mousePosition))
						{
								Application.LoadLevel (0);
						}
						else if	(clickActive && !purchaseClicked && BackAlert && !purchaseAlert && BackYesBtn.HitTest(Input.mousePosition))
						{
				
						}
						else if	(clickActive && !purchaseClicked && BackAlert && !purchaseAlert && BackNoBtn.HitTest(Input.mousePosition))
						{
								clickActive=false;
								Application.LoadLevel (0);
						}
						//---show purchase alert popup---
						else if	(clickActive && !purchaseClicked && !BackAlert && !purchaseAlert && buyButton.HitTest(Input.mousePosition))
						{
								// selectedPack must be a valid index into coinValueArray here.
								purchaseText.text="Would you like to\npurchase "+globalController.coinValueArray[globalController.selectedPack]+" Coins?";
								purchaseBox.SetActive(true);
								purchaseAlert=true;
						}
						else if	(clickActive && !purchaseClicked && !BackAlert && !purchaseAlert && coinPackButton.HitTest(Input.mousePosition))
						{
								// Tapping the pack image opens the same confirmation as the buy
								// button.
								purchaseText.text="Would you like to\npurchase "+globalController.coinValueArray[globalController.selectedPack]+" Coins?";
								purchaseBox.SetActive(true);
								purchaseAlert=true;
						}
						else if	(clickActive && !purchaseClicked && !BackAlert && !purchaseAlert && leftButton.HitTest(Input.mousePosition))
						{
								msgTxt.text=string.Empty;
								//--logic for current slide view--
								slideprevbtnHit=true;
								IsPrevBtnActive=false;
						}
						else if	(clickActive && !purchaseClicked && !BackAlert && !purchaseAlert && rightButton.HitTest(Input.mousePosition))
						{
								msgTxt.text=string.Empty;
								//--logic for current slide view--
								slidenextbtnHit=true;
								IsNextBtnActive=false;
						}
						//---confirm purchase from alert popup---
						else if	(clickActive && !purchaseClicked && !BackAlert && purchaseAlert && yesButton.HitTest(Input.mousePosition))
						{
								// The product id is read from the pack selected at the moment of
								// confirmation.
								productIdStr=globalController.productIdArray[globalController.selectedPack];
								
								if (Application.internetReachability != NetworkReachability.NotReachable)
								{
										purchaseClicked=true;
										msgTxt.text="Please Wait..";
										if (InShopBilling.Buy(productIdStr))
										{
												globalController.coinNum+=int.Parse(globalController.coinValueArray[globalController.selectedPack]);
												totalCoinText.text=globalController.coinNum+"";
												PlayerPrefs.SetInt ("coins", globalController.coinNum);
												msgTxt.text=string.Empty;
										}
										else
										{
												msgTxt.text="Purchase failed.";
										}
										purchaseClicked=false;
								}
								else
								{
										// When offline, the popup closes with a message and taps
										// keep working.
										purchaseClicked=false;
										msgTxt.text="You are not connected to internet.";
								}
								
								purchaseBox.SetActive(false);
								purchaseAlert=false;
								
						}
						else if	(clickActive && !purchaseClicked && !BackAlert && purchaseAlert && noButton.HitTest(Input.mousePosition))
						{
								purchaseBox.SetActive(false);
								purchaseAlert=false;
						}
						else if	(clickActive && !purchaseClicked && !BackAlert && !purchaseAlert)
						{
								// Only a press that hits none of the buttons starts a swipe.
								swipeActive=true;
								mouseStartPos=Input.mousePosition;
						}
				}
				
				// A release while the purchase popup is open never counts as a swipe.
				if	(Input.GetMouseButtonUp (0) && swipeActive && !purchaseAlert)
				{
						// Horizontal travel in pixels. A negative value means a swipe to the left.
						swipeDirection=Input.mousePosition.x-mouseStartPos.x;
			
						float diffVar=swipeDirection;
			
						if (swipeDirection < 0)
						{
								diffVar=-swipeDirection;
						}
			
						// Travel must exceed 75 pixels. A press at x 400 released at 310 gives -90
						// and changes pack, while a release at 340 gives -60 and is ignored.
						if (diffVar > 75)
						{
								swipeActive=false;
				
								if (swipeDirection < 0)
								{
										// A left swipe advances and wraps from the last pack to 0.
										// A right swipe goes back and wraps from 0 to the last.
										// Swiping only changes the index, with no slide animation
										// or label update.
										if (globalController.selectedPack < globalController.coinPackTextureArray.Length-1)
										{
												globalController.selectedPack++;
										}
										else
										{
												globalController.selectedPack=0;
										}
								}
								else if	(swipeDirection > 0)
								{
										if (globalController.selectedPack > 0)
										{
												globalController.selectedPack=globalController.selectedPack-1;
										}
										else
										{
												globalController.selectedPack=globalController.coinPackTextureArray.Length-1;
										}
								}
						}
				}
				
				
				if(slidenextbtnHit)
				{
						
						// Invoke runs the method by name after animationTime seconds.
						Invoke ("enanbleNextBtn", animationTime);
						slidenextbtnHit = false;
						//---hide the current view and show the next position view (on right)---
						if(globalController.selectedPack < arrSize-1)
						{
								// The current slide fades to alpha 0.1 and moves off to x -1.
								iTween.FadeTo(gameobj_arr[globalController.selectedPack], iTween.Hash("alpha", 0.1));
								iTween.MoveTo(gameobj_arr[globalController.selectedPack], new Vector3(-1,0,0),animationTime);
						}
			
						//---show the next view position (from left) before hiding the current view---
						if(globalController.selectedPack +1 < arrSize)
						{
								iTween.FadeFrom(gameobj_arr[globalController.selectedPack+1], iTween.Hash("alpha", 0.1));
								// The next slide moves to the origin, its coin value is shown, and
								// coinNum is saved under the "coins" key.
								iTween.MoveTo(gameobj_arr[globalController.selectedPack+1], new Vector3(0,0,0),animationTime);
								coinText.text=globalController.coinValueArray[globalController.selectedPack+1]+" Coins";
								totalCoinText.text=globalController.coinNum+"";
								PlayerPrefs.SetInt ("coins", globalController.coinNum);
						}
						
			
						// Increment, then clamp. On the last pack nothing animates and the index
						// returns to its value: with arrSize 3, it goes 2 → 3 → 2.
						globalController.selectedPack++;
						//---reach limit & rollback---
						if(globalController.selectedPack == arrSize)
						{
								Debug.Log ("===got==="+globalController.selectedPack);
								globalController.selectedPack--;
								Debug.Log ("===got2==="+globalController.selectedPack);
						}
						
				}
		
				if(slideprevbtnHit)
				{
						slideprevbtnHit = false;
						Invoke ("enanblePrevBtn", animationTime);
						//---check if the current view is the first view---
						if(globalController.selectedPack != 0)
						{
								Debug.Log ("prev===="+globalController.selectedPack);
								//---hide the current view and show the next position view (on left)---
								if(globalController.selectedPack <= arrSize-1)
								{
									iTween.FadeFrom(gameobj_arr[globalController.selectedPack], iTween.Hash("alpha", 0.1));
									iTween.MoveTo(gameobj_arr[globalController.selectedPack], new Vector3(1,0,0),animationTime);
								}
			
								//---show the slide view position (from left) before hiding the current view---
								if(globalController.selectedPack >= 0)
								{
										Debug.Log ("called slide next");
										iTween.FadeTo(gameobj_arr[globalController.selectedPack-1], iTween.Hash("alpha", 1));
										iTween.MoveTo(gameobj_arr[globalController.selectedPack-1], new Vector3(0,0,0),animationTime);
										coinText.text=globalController.coinValueArray[globalController.selectedPack-1]+" Coins";
										totalCoinText.text=globalController.coinNum+"";
										PlayerPrefs.SetInt ("coins", globalController.coinNum);
								}
				
								// Decremented last, because the animations above use the old
								// index.
								globalController.selectedPack=globalController.selectedPack-1;
								
						}	
						
						
				}
		}
}
