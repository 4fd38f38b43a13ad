/*
 * Runs the race bookkeeping each frame. Once the countdown raises startboat, it sends the
 * opponents along their iTween paths. While the game runs, it ranks all racers by distance into
 * carOrder, copies one tracked car's lap into lapNnum and flags wrong-way driving. When lapNnum
 * passes maxLap it ends the game and saves the time, and it publishes the top five names and the
 * tracked car's place through rankStr.
 */
using UnityEngine;

public class CompetitorManager : MonoBehaviour {
	
	private GlobalController globalController;
	public GameObject[] competitorArr;
	public CompetitorController[] allCars;
	public CompetitorController[] carOrder;
	private GameObject currentWayPointObj;
	private GameObject nextWayPointObj;
	private Vector3 trackDirection;
	
	void Start () {
		GameObject globalControllerObj = GameObject.FindWithTag ("GlobalController");
		if (globalControllerObj != null) {
			globalController = globalControllerObj.GetComponent<GlobalController>();
		}
		
		allCars = new CompetitorController[(competitorArr.Length)];
		carOrder = new CompetitorController[(competitorArr.Length)];
		
		for(int i=0; i<competitorArr.Length; i++) {	
			allCars[i] = competitorArr[i].GetComponent<CompetitorController>();
			carOrder[i] = allCars[i];
		}
	}
	
	private void xyz(int i)
	{
	}
	
	private void moveOneBike(int i)
	{
		if(allCars[i].currentLap <= globalController.maxLap)
		{
			// Each tween's oncomplete calls this method again with the same index, so an opponent
			// keeps looping its path until its lap count passes maxLap.
			iTween.MoveTo(competitorArr[i], iTween.Hash("path", iTweenPath.GetPath(globalController.bikePathArr[i]), "time", globalController.loopTimeArr[i], "easetype", iTween.EaseType.linear, "orienttopath", true, "lookahead", .00001f, "looktime", .05f, "looptype", iTween.LoopType.none, "oncomplete", "moveOneBike", "oncompletetarget", gameObject,"oncompleteparams", i));
		}
	}
	
	private void moveAllOtherCompetitor()
	{
		// The four opponents match the four slots of loopTimeArr and bikePathArr.
		for(int i=0;i<4;i++)
		{
			moveOneBike(i);
		}
	}
	
		
	void Update () {
		
		if(globalController.startboat==true)
		{	
			globalController.startboat=false;
			moveAllOtherCompetitor();
		}
		
		if(globalController.startgame==true)
		{
			foreach (CompetitorController car in allCars) {
				// GetCarPosition is 1-based, hence the -1 for the array slot.
				carOrder[(car.GetCarPosition(allCars) - 1)] = car;
				
				//New added for checking wrong way start
				if(car.name == "Halvard")
				{
					globalController.lapNnum=car.GetLapNumber();
					if(car.currentWaypoint == globalController.maxWayPoint)
					{
						currentWayPointObj = GameObject.Find("RoadCollider"+car.currentWaypoint);
						// After the last waypoint the next target wraps back to RoadCollider1.
						nextWayPointObj = GameObject.Find("RoadCollider1");
					}else
					{
						currentWayPointObj = GameObject.Find("RoadCollider"+car.currentWaypoint);
						nextWayPointObj = GameObject.Find("RoadCollider"+(car.currentWaypoint+1));
					}
					trackDirection = nextWayPointObj.transform.position - currentWayPointObj.transform.position;
					
					// A negative dot product means the car faces against the direction from its
					// current waypoint to the next, e.g. forward (0,0,1) against (0,0,-5) gives
					// -5.
					if (Vector3.Dot (car.transform.forward, trackDirection) < 0) 
					{
						globalController.wrongWay=true;
					}else
					{
						globalController.wrongWay=false;
					}
				}//New end
			}		
		}
		
		// Finishing stores the whole seconds of the race under the key Player E, the player's slot
		// beside Player A to Player D.
		if(globalController.lapNnum > globalController.maxLap)
		{
			globalController.startgame=false;
			globalController.IsLapCompleted=true;
			PlayerPrefs.SetString("Player E", ""+Mathf.FloorToInt(globalController.timer));
		}

		// NEW ADDED
		if(carOrder.Length >4 && globalController.startgame)
		{
			globalController.rankStr=(carOrder[0].name) + "," + (carOrder[1].name)+","+(carOrder[2].name) +"," +(carOrder[3].name)  +"," +(carOrder[4].name) ;
			PlayerPrefs.SetString("rankString", globalController.rankStr);
			for(int i=0 ; i<5; i++)
			{
				// rankStr is then overwritten with the tracked car's 1-based place, e.g. a match
				// at carOrder[2] gives "3".
				if(carOrder[i].name.Equals("Halvard"))
				{
					globalController.rankStr= (i+1) + "" ;
				}
			}
		}
	}
}
