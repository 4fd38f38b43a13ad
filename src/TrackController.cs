using UnityEngine;

/**...............................
 * class to control all the actions and/or events in the track scene
 ..............................**/
public class TrackController : MonoBehaviour 
{
	//---Vars---
	public	GUITexture	backToSceneBtn;							//back button object
	public	GUITexture	track1;									//track 1 object
	public	GUITexture	track2;									//track 2 object
	public	GUITexture	track3;									//track 3 object
	public	GUITexture	track4;									//track 4 object
	public	GUITexture	track5;									//track 5 object
	private	GlobalController	globalController;				//global controller script variable
	//----------
	
	void Start ()
	{
		//--step1: find the GlobalController game object and set the control to the globalController class object--
		GameObject gameControllerObject = GameObject.FindWithTag ("GlobalController");
		// This scene needs an object tagged GlobalController. Without one, globalController stays
		// null, and setTextureToAll and every tap handler throw.
		if (gameControllerObject != null)
		{
			globalController = gameControllerObject.GetComponent <GlobalController>();
		}
		//--------------------------------------------------------------------------------------------------------

		setTextureToAll();												//scale all the texture object to its appropriate size
		globalController.scenetext="From Track Scene";
	}
	
	void Update ()
	{
			// Each button is tested with a separate if, not else-if. If rects overlap, one tap can
			// run several branches, and the last matching selectedTrack assignment stands.
			if(Input.GetMouseButtonDown(0))
			{
						//---go to start scene---
						if(backToSceneBtn.HitTest(Input.mousePosition))
						{
								// Going back also resets the choice to track 1, so the start scene
								// sees track 1 as the default.
								globalController.selectedTrack=1;
								Application.LoadLevel(0);
						}
						//-----------------------
						
						//---select track1 and go next scene---
						if(track1.HitTest(Input.mousePosition))
						{
								globalController.selectedTrack=1;
								// All five tracks load the same scene, index 3. They differ only
								// by selectedTrack, so it must be set before LoadLevel.
								Application.LoadLevel(3);
						}
						//-------------------------------------
						
						//---select track2 and go next scene---
						if(track2.HitTest(Input.mousePosition))
						{
								globalController.selectedTrack=2;
								Application.LoadLevel(3);
						}
						//-------------------------------------
												
						//---select track3 and go next scene---
						if(track3.HitTest(Input.mousePosition))
						{
								globalController.selectedTrack=3;
								Application.LoadLevel(3);
						}
						//-------------------------------------
						
						//---select track4 and go next scene---
						if(track4.HitTest(Input.mousePosition))
						{
								Debug.Log ("==track 4");
								globalController.selectedTrack=4;
								Application.LoadLevel(3);
						}
						//-------------------------------------
						
						//---select track5 and go next scene---
						if(track5.HitTest(Input.mousePosition))
						{
								Debug.Log ("==track 5");
								globalController.selectedTrack=5;
								Application.LoadLevel(3);
						}
						//-------------------------------------
			}
	}

	//scale all the texture object to its appropriate size---
	private void	setTextureToAll ()
	{
		// Only the back button is resized here. The track textures keep the insets set in the
		// scene.
		backToSceneBtn.pixelInset = new Rect (-globalController.mSize/2, -globalController.mSize/2, globalController.mSize, globalController.mSize);		
	}
	//------------------------------------------------------
}
