/*
 * Sends four opponent boats along named iTween paths once, 3.5 s after Start. The path names
 * depend on the track chosen in GlobalController, and each boat gets its own random travel time,
 * so the boats finish at different moments.
 */
using UnityEngine;

public class OpponentMoveController : MonoBehaviour {

	private GlobalController globalController;
	public GameObject opponentboatObj1;
	public GameObject opponentboatObj2;
	public GameObject opponentboatObj3;
	public GameObject opponentboatObj4;
	/// <summary>
	/// These default names are used unless setPathName picks a track-specific set.
	/// </summary>
	private string opponentpath1Name="oPath1";
	private string opponentpath2Name="oPath2";
	private string opponentpath3Name="oPath3";
	private string opponentpath4Name="oPath4";

	void Start () {
		GameObject globalControllerObj = GameObject.FindWithTag ("GlobalController");
		if (globalControllerObj != null) {
			globalController = globalControllerObj.GetComponent<GlobalController>();
		}		
		// Path names must be set before the delayed start reads them.
		setPathName();
		Invoke("StartOponentBoatEngine",3.5f);
	}

	// Update is called once per frame
	void Update () {

	}

	private void StartOponentBoatEngine()
	{
		Debug.Log("************opponent**********************");
		// Integer Random.Range excludes its maximum, so the first boat takes 90 to 119 s to finish
		// and the others 150 to 199 s.
		int opArr_0= UnityEngine.Random.Range(90, 120);
		// No oncompletetarget is given, so iTween sends secondLoop to the moving boat rather than
		// to this controller.
		iTween.MoveTo(opponentboatObj1, iTween.Hash("path", iTweenPath.GetPath(opponentpath1Name), "time", opArr_0, "easetype", iTween.EaseType.linear, "orienttopath", true, "lookahead", .00001f, "looktime", .05f, "looptype", iTween.LoopType.none, "oncomplete", "secondLoop"));
		
		// Boats 2 to 4 draw from the same range independently, so their times may coincide.
		int opArr_1= UnityEngine.Random.Range(150, 200);
		iTween.MoveTo(opponentboatObj2, iTween.Hash("path", iTweenPath.GetPath(opponentpath2Name), "time", opArr_1, "easetype", iTween.EaseType.linear, "orienttopath", true, "lookahead", .00001f, "looktime", .05f, "looptype", iTween.LoopType.none, "oncomplete", "secondLoop"));
		
		int opArr_2= UnityEngine.Random.Range(150, 200);
		iTween.MoveTo(opponentboatObj3, iTween.Hash("path", iTweenPath.GetPath(opponentpath3Name), "time", opArr_2, "easetype", iTween.EaseType.linear, "orienttopath", true, "lookahead", .00001f, "looktime", .05f, "looptype", iTween.LoopType.none, "oncomplete", "secondLoop"));
		
		int opArr_3= UnityEngine.Random.Range(150, 200);
		iTween.MoveTo(opponentboatObj4, iTween.Hash("path", iTweenPath.GetPath(opponentpath4Name), "time", opArr_3, "easetype", iTween.EaseType.linear, "orienttopath", true, "lookahead", .00001f, "looktime", .05f, "looptype", iTween.LoopType.none, "oncomplete", "secondLoop"));
	}
	
	private void setPathName()
	{
		Debug.Log("okk= path===="+globalController.selectedTrack);
		// Track 1 or any other value keeps the oPath1 to oPath4 defaults; track 3 gives
		// road3_opPath1 to road3_opPath4.
		if(globalController.selectedTrack==2) {
			opponentpath1Name="road2_op_path1";
			opponentpath2Name="road2_op_path2";
			opponentpath3Name="road2_op_path3";
			opponentpath4Name="road2_op_path4";
		}
		if(globalController.selectedTrack == 3) {
			opponentpath1Name="road3_opPath1";
			opponentpath2Name="road3_opPath2";
			opponentpath3Name="road3_opPath3";
			opponentpath4Name="road3_opPath4";
		}
		if(globalController.selectedTrack == 4) {
			opponentpath1Name="road4_oppath1";
			opponentpath2Name="road4_oppath2";
			opponentpath3Name="road4_oppath3";
			opponentpath4Name="road4_oppath4";
		}
		if(globalController.selectedTrack == 5) {
			opponentpath1Name="road5_oppath1";
			opponentpath2Name="road5_oppath2";
			opponentpath3Name="road5_oppath3";
			opponentpath4Name="road5_oppath4";
		}
	}

	private void CountMe()
	{
		Debug.Log("ok get ready for second loop");
	}
}
