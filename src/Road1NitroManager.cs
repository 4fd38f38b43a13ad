/*
 * At scene start, this picks one of several fixed layouts at random and shows only the nitro
 * objects in that layout, hiding the rest. The choice is made once, so the layout holds for the
 * whole scene.
 */
using UnityEngine;

public class Road1NitroManager : MonoBehaviour
{
	//---Vars---
	public GameObject nitro1;
	public GameObject nitro2;
	public GameObject nitro3;
	public GameObject nitro4;
	public GameObject nitro5;
	public GameObject nitro6;
	public GameObject nitro7;
	public GameObject nitro8;
	private	int		nitroset;
	//----------
		
	void Start ()
	{
		// Unity's integer Random.Range excludes its upper bound, so nitroset is 1, 2 or 3.
		nitroset = Random.Range (1, 4);
		setNitroPath ();
	}
	
	void Update ()
	{
	}

	private void setNitroPath ()
	{
		// Each branch turns on four of the eight objects and turns off the other four; for
		// example, set 1 shows nitro1, nitro5, nitro7 and nitro8. nitro5 is on in every branch.
		if (nitroset == 1)
		{
			Debug.Log ("nitro pos==1568");
			nitro1.SetActive (true);
			nitro2.SetActive (false);
			nitro3.SetActive (false);
			nitro4.SetActive (false);
			nitro5.SetActive (true);
			nitro6.SetActive (false);
			nitro7.SetActive (true);
			nitro8.SetActive (true);
		}
		else if (nitroset == 2)
		{
			Debug.Log ("nitro pos==2357");
			nitro1.SetActive (false);
			nitro2.SetActive (true);
			nitro3.SetActive (true);
			nitro4.SetActive (false);
			nitro5.SetActive (true);
			nitro6.SetActive (false);
			nitro7.SetActive (true);
			nitro8.SetActive (false);
		}
		else if (nitroset == 3)
		{
			Debug.Log ("nitro pos==3456");
			nitro1.SetActive (false);
			nitro2.SetActive (false);
			nitro3.SetActive (true);
			nitro4.SetActive (true);
			nitro5.SetActive (true);
			nitro6.SetActive (true);
			nitro7.SetActive (false);
			nitro8.SetActive (false);
		}
		else
		{
			Debug.Log ("nitro pos==2578");
			nitro1.SetActive (false);
			nitro2.SetActive (true);
			nitro3.SetActive (false);
			nitro4.SetActive (false);
			nitro5.SetActive (true);
			nitro6.SetActive (false);
			nitro7.SetActive (true);
			nitro8.SetActive (true);
		}
	}	
}
