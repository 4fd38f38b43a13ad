/*
 * Lays out the home screen's GUITexture buttons at a size derived from screen height, loads scene
 * 3 when the game button is pressed and released, and mirrors the shared scene text each frame.
 */
using UnityEngine;

public class HomeController : MonoBehaviour {
	public GUITexture carSceneBtn;
	public GUITexture coinSceneBtn;
	public GUITexture gameSceneBtn;
	public GUITexture trackSceneBtn;
	public GUITexture statisticSceneBtn;
	public GUIText sceneText;
	private bool gameBtn=false;
	private GlobalController globalController;

	// Use this for initialization	
	void Start () {
		GameObject globalControllerObj = GameObject.FindWithTag ("GlobalController");
		if (globalControllerObj != null) {
			globalController = globalControllerObj.GetComponent<GlobalController>();
		}

		setTextureToAll();
		gameBtn=false;
	}
	
	// Update is called once per frame
	void Update () {
		// A press on the game button sets gameBtn; the release then switches scene.
		if(Input.GetMouseButtonDown(0) && gameSceneBtn.HitTest(Input.mousePosition))
		{
			gameBtn=true;
		}
		// The release can happen anywhere on screen; only the press must hit the button.
		if(Input.GetMouseButtonUp(0))
		{
			if(gameBtn==true)
			{
				gameBtn=false;
				Application.LoadLevel(3);
			}
		}
		
		sceneText.text = globalController.scenetext;
	}
	
	void setTextureToAll()
	{
		// mSize is about one sixth of screen height, so at 1080 pixels each button is about 180
		// square and the game button's inset of -90 centres it on its anchor.
		carSceneBtn.pixelInset = new Rect(0, -globalController.mSize, globalController.mSize, globalController.mSize);
		coinSceneBtn.pixelInset = new Rect(0, 0, globalController.mSize, globalController.mSize);
		
		gameSceneBtn.pixelInset = new Rect(-globalController.mSize/2, -globalController.mSize/2, globalController.mSize, globalController.mSize);
		trackSceneBtn.pixelInset = new Rect(-globalController.mSize, -globalController.mSize, globalController.mSize, globalController.mSize);
		statisticSceneBtn.pixelInset = new Rect(-globalController.mSize, 0, globalController.mSize, globalController.mSize);
	}

}
