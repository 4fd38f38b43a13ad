/*
 * Tracks one racer's waypoint and lap progress from trigger hits on road colliders and ranks it by
 * distance covered. Each hit adds the gap from the previous waypoint to a running total and reads
 * the waypoint number from the collider's name; a lap counts only when the racer reaches waypoint
 * 1 from the last waypoint having crossed every waypoint in order.
 */
using UnityEngine;

public class CompetitorController : MonoBehaviour
{
	private GlobalController globalController;
	
	public int currentWaypoint;
	public int currentLap;
	public Transform lastWaypoint;
	private float lastCoveredDist;
	private float totalDistance;
	private static int WAYPOINT_VALUE = 100;
	private static int LAP_VALUE = 10000;
	private string otherNamePart;
	private string otherTaq;
	
	public int prevWaypoint;
	private int wayPointCrossed=1;
	
	void Start()
	{
		GameObject globalControllerObj = GameObject.FindWithTag ("GlobalController");
		if (globalControllerObj != null) {
			globalController = globalControllerObj.GetComponent<GlobalController>();
		}

		currentLap = 1;
		currentWaypoint = 1;
		prevWaypoint = 0;

	}
	
	public void OnTriggerEnter (Collider other)
	{
		otherTaq = other.gameObject.tag;
		
		if (otherTaq == "rColl" && gameObject.tag == "bikeColl") {
			// lastCoveredDist is the total distance traveled
			lastCoveredDist += GetDistance(other.transform);
			lastWaypoint = other.transform;
			// The first 12 characters are dropped, so a collider named RoadCollider7 yields 7.
			otherNamePart = other.gameObject.name.Substring(12, other.gameObject.name.Length-12);
			prevWaypoint =  currentWaypoint;
			currentWaypoint = int.Parse(otherNamePart);

			if(prevWaypoint+1 == currentWaypoint)
			{
				wayPointCrossed++;
			}
			
			if( currentWaypoint==1 && prevWaypoint==globalController.maxWayPoint) {
				// lapNum increases only if the checkpoint sequence was maintained
				if(wayPointCrossed == globalController.maxWayPoint)
				{
					currentLap++;
				}
				// reset the flag
				wayPointCrossed=1;
			}	
		}
		
	}
	
	public int GetLapNumber() {
		return currentLap;
	}
	
	public float GetDistance(Transform checkTrans) {
		return (checkTrans.position - lastWaypoint.position).magnitude;
	}
	
	public float GetTotalDistance() {
		return (lastCoveredDist + GetDistance (transform));
	}
	
	public int GetCarPosition (CompetitorController[] allCars) {
		int position = 1;
		foreach (CompetitorController car in allCars) {
			// Position is 1 plus the number of cars strictly farther along, so cars tied on
			// distance get the same position.
			if (car.GetTotalDistance() > GetTotalDistance()) {
				position++;
			}
		}
		return position;
	}
	
}
