using UnityEngine;

/**...............................
 * class to control all the actions and/or events in the statistics scene
 ..............................**/
public class StatisticsController : MonoBehaviour {
	//---Vars---
	public	GUITexture	backToSceneBtn;							//back button object
	private	GlobalController	globalController;				//global controller script variable
	//----------
	
	void Start ()
	{
		//--step1: find the GlobalController game object and set the control to the globalController class object--
		GameObject gameControllerObject = GameObject.FindWithTag ("GlobalController");
		// This scene needs an object tagged GlobalController. Without one, globalController stays
		// null and the calls below throw.
		if (gameControllerObject != null)
		{
			globalController = gameControllerObject.GetComponent <GlobalController>();
		}
		//--------------------------------------------------------------------------------------------------------
		
		setTextureToAll();												//scale all the texture object to its appropriate size
		// Records that the player left from the statistics scene.
		globalController.scenetext="From Statistic Scene";
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown (0))
		{
			//---go to start scene---
			if (backToSceneBtn.HitTest (Input.mousePosition))
			{
				// Build index 0 is the start scene.
				Application.LoadLevel(0);
			}
			//-----------------------
		}
	}

	//scale all the texture object to its appropriate size---
	private void	setTextureToAll ()
	{
		// A square of side mSize centred on the texture's position. For example, mSize 100 gives
		// Rect(-50,-50,100,100).
		backToSceneBtn.pixelInset = new Rect (-globalController.mSize/2, -globalController.mSize/2, globalController.mSize, globalController.mSize);	
	}
	//------------------------------------------------------
}
