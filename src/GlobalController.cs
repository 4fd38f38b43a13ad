using UnityEngine;

public class GlobalController : MonoBehaviour {
	
	//for inshop billing
	public float xxlSize, xlSize, lSize, mSize, sSize, xsSize, xxsSize;
	public int coinNum=0;
	public int selectedPack=0;
	public string[] productIdArray;
	public string[] coinValueArray;
	public Texture2D[] coinPackTextureArray; 
	//end

	// sping variables
	public string scenetext="";

	//seleced boat
	public int selectedBoat;

	//starting variables
	public int selectedTrack=1;
	
	// speed
	public float currentSpeed;
	public float boatTopSpeed;

	// for controlling game behaviour after finishj
	public bool startgame=false;

	// for setting emition and trailer
	public bool startboat=false;
	public bool reverseBool=false;
	public bool reverseBtnPressed=false;
	
	//rank string
	public string rankStr=string.Empty;

	public int maxLap=0;
	public int lapNnum=0;
	public float[] loopTimeArr;
	public string[] bikePathArr;
	public bool IsLapCompleted=false;

	// when boat is completed then boat start f=to slow ines
	public float timeElpsedByBoat=0;

	// my rank
	public int myBoatPosition=0;
	//for rider celebration animation
	public bool startRiderJoySorrowAnimation=false;

	public int maxWayPoint=0;
	public bool wrongWay=false;
	public float timer;

	
	void Start () {
		// Four slots, one for each computer boat; GameController fills them in its own Awake,
		// which needs this Start to have run already.
		loopTimeArr = new float[4];
		bikePathArr = new string[4];
		productIdArray = new string[] { "mtscr3d01", "mtscr3d02", "mtscr3d03" };		
		coinPackTextureArray = new Texture2D[3] { Resources.Load("coinsack_01") as Texture2D, Resources.Load("coinsack_02") as Texture2D, Resources.Load("coinsack_03") as Texture2D };
		coinValueArray = new string[] { "1000", "5000", "10000" };

		Screen.sleepTimeout=-1;
	}

	void Update () {
		
	}

	void Awake()
	{
		// Kept across scene loads so race settings survive; every scene looks it up by the
		// GlobalController tag.
		DontDestroyOnLoad(transform.gameObject);
		// Sizes are fractions of the screen height halving each step; at 1080 px, mSize is about
		// 180.
		xxlSize = 1.33333f * Screen.height;
		xlSize = .66667f * Screen.height;
		lSize = .33333f * Screen.height;
		mSize = .16667f * Screen.height;
		sSize = .08333f * Screen.height;
		xsSize = .04167f * Screen.height;
		xxsSize = .02083f * Screen.height;	
	}

}
