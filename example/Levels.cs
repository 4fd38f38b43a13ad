using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each level's objects as its scene would: the objects that the scripts look up, and one
/// object named after each public field that the scene hands them. Art is a blank placeholder
/// named for what it shows.
/// </summary>
public static class Levels
{
	/// <summary>Waypoints of tracks 1 to 5, as GameController.Awake sets maxWayPoint.</summary>
	public static readonly int[] WayPoints = { 61, 51, 27, 24, 35 };

	public static void Build (int level)
	{
		switch (level) {
		case 0:
			Home ();
			break;
		case 1:
			TrackController track = Fill (Make ("TrackController").AddComponent<TrackController> ());
			Place (track.backToSceneBtn, 0.1f, 0.9f);
			GUITexture[] tracks = { track.track1, track.track2, track.track3, track.track4, track.track5 };
			for (int i = 0; i < 5; i++) {
				Place (tracks [i], 0.2f + 0.15f * i, 0.5f, new Rect (-80, -80, 160, 160));
			}
			break;
		case 2:
			Place (Fill (Make ("StatisticsController").AddComponent<StatisticsController> ()).backToSceneBtn, 0.1f, 0.9f);
			break;
		case 3:
			Race ();
			break;
		case 4:
			CoinStore ();
			break;
		case 5:
			HomeController home = Fill (Make ("HomeController").AddComponent<HomeController> ());
			Place (home.carSceneBtn, 0, 1);
			Place (home.coinSceneBtn, 0, 0);
			Place (home.gameSceneBtn, 0.5f, 0.5f);
			Place (home.trackSceneBtn, 1, 1);
			Place (home.statisticSceneBtn, 1, 0);
			break;
		}
	}

	static void Home ()
	{
		if (!GameObject.FindWithTag ("GlobalController")) {
			Make ("GlobalController", typeof(GlobalController)).tag = "GlobalController";
		}
		uiController ui = Make ("uiController", typeof(AudioSource)).AddComponent<uiController> ();
		ui.home_panel_bgosund_obj = Make ("home_panel_bgosund_obj", typeof(AudioSource));
		ui.homepanel_bg_sound_img_arr = Assets<Sprite> ("sound_on", "sound_off");
		ui.trackimgarr = Assets<Sprite> ("track", 5);
		ui.boatimgarr = Assets<Sprite> ("boat", 6);
		ui.coinStoreImgarr = Assets<Sprite> ("coinpack", 3);
		Fill (ui);
		Under (ui, "homeScenePannel", "homepanel_bg_sound_img");
		Under (ui, "loadingPannel", "fullLoadingImg");
		Under (ui, "trackchoosePanel", "lockImage", "trackImage", "distancetxt", "pricetxt");
		Under (ui, "CoinStorePanel", "coinStore_img", "cointxt", "coinpricetxt");
		Under (ui, "purchaseConfirmPanel", "coinPurchaseConfirmtxt");
		Under (ui, "customize_panel", "custmize_rider_pnl_cointxt", "custmize_rider_pnl_buybtn", "custmize_rider_pnl_boatimg_obj", "custmize_rider_pnl_watersplash_obj",
			"boatImage", "boatspeedtxt", "boatpricetxt", "boat_nametxt", "boat_powertxt", "boatlockImage");
		Under (ui, "unlockPanel", "unlockpanel_unlockimagebtn", "unlockpanel_unlocktext", "unlockpanel_cointxt");
		Under (ui, "savenamePanel", "savenamepanel_nametxtfield", "savenamepanel_txtmsg");
		Under (ui, "statisticPanel", "ranktxtname1", "ranktxtname2", "ranktxtname3", "ranktxtname4", "ranktxtname5",
			"ranktxtsec1", "ranktxtsec2", "ranktxtsec3", "ranktxtsec4", "ranktxtsec5");
	}

	static void Race ()
	{
		GameObject startLine = Make ("startLine");
		startLine.transform.position = new Vector3 (0, 0, -5);
		GameObject boat = Make ("Halvard", typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
		boat.transform.position = startLine.transform.position;
		CarControll car = boat.AddComponent<CarControll> ();
		car.boatRider = Make ("boatRider");
		car.nitro_image_arr = Assets<Sprite> ("nitro_empty", "nitro_full");
		car.boatTeture_arr = Assets<Texture> ("boat", 6);
		car.riderTeture_arr = Assets<Texture> ("rider", 6);
		Fill (car);
		car.gamescene_nitro_full_img.fillAmount = 0;
		foreach (Component part in new Component[] { car.wheelFL, car.wheelFR, car.wheelRL, car.wheelRR, car.boatRider.transform }) {
			part.transform.parent = boat.transform;
		}
		Under (car, "resultUIPanel", "gameover_rank", "gameover_playername", "gameover_time", "rewardtxt", "coinTxt");

		GameObject[] boats = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			boats [i] = i < 4 ? Make ("Player " + (char)('A' + i), typeof(Collider)) : boat;
			boats [i].tag = "bikeColl";
			if (i < 4) {
				boats [i].transform.position = startLine.transform.position + new Vector3 (2 * (i + 1), 0, 0);
			}
			boats [i].AddComponent<CompetitorController> ().lastWaypoint = startLine.transform;
		}
		Make ("CompetitorManager").AddComponent<CompetitorManager> ().competitorArr = boats;

		FollowCar follow = Make ("camera", typeof(Camera)).AddComponent<FollowCar> ();
		follow.target = follow.bike = boat.transform;
		Make ("mainroad", typeof(Collider)).tag = "mainroad";

		GameController game = Make ("GameController").AddComponent<GameController> ();
		GameObject[] prefabs = Enumerable.Range (1, 5).Select (n => Track (n, WayPoints [n - 1])).ToArray ();
		game.track1 = prefabs [0];
		game.track2 = prefabs [1];
		game.track3 = prefabs [2];
		game.track4 = prefabs [3];
		game.track5 = prefabs [4];
		game.playerBoat = boat;
		game.waterEmiter = Make ("waterEmiter");
		game.startgametexture2d_Arr = Assets<Texture2D> ("count_go", "count_1", "count_2");
		Fill (game);
		game.readystate.texture.name = "count_3";
		Place (game.readystate, 0.5f, 0.5f, new Rect (-100, -100, 200, 200));
	}

	// Track n: RoadCollider1 to m in order round a loop that starts at the origin heading +z, the
	// four boat paths round it, and on track 1 the eight nitros.
	static GameObject Track (int n, int m)
	{
		GameObject track = Make ("track" + n);
		double radius = m * 10 / (2 * Math.PI);
		List<Vector3> loop = new List<Vector3> ();
		for (int k = 1; k <= m; k++) {
			double angle = 2 * Math.PI * (k - 1) / m;
			GameObject road = Make ("RoadCollider" + k, typeof(Collider));
			road.tag = "rColl";
			road.transform.parent = track.transform;
			road.transform.position = new Vector3 ((float)(radius * Math.Cos (angle) - radius), 0, (float)(radius * Math.Sin (angle)));
			loop.Add (road.transform.position);
		}
		loop.Add (loop [0]);
		for (int p = 1; p <= 4; p++) {
			iTweenPath path = Make ("BoatPath" + p).AddComponent<iTweenPath> ();
			path.pathName = "BoatPath" + p;
			path.nodes = loop;
			path.transform.parent = track.transform;
		}
		if (n == 1) {
			Road1NitroManager nitros = Make ("Road1NitroManager").AddComponent<Road1NitroManager> ();
			nitros.transform.parent = track.transform;
			for (int i = 1; i <= 8; i++) {
				GameObject nitro = Make ("nitro" + i, typeof(Collider));
				nitro.tag = "nitro";
				nitro.transform.parent = nitros.transform;
				nitro.transform.position = loop [i * 7];
				typeof(Road1NitroManager).GetField (nitro.name).SetValue (nitros, nitro);
			}
		}
		return Engine.Prefab (track);
	}

	static void CoinStore ()
	{
		coinPurchaseController store = Make ("coinPurchaseController").AddComponent<coinPurchaseController> ();
		store.purchaseBox = Make ("purchaseBox");
		store.BackAlertBox = Make ("BackAlertBox");
		Fill (store);
		Under (store, "purchaseBox", "yesButton", "noButton", "purchaseView", "purchaseText");
		Under (store, "BackAlertBox", "BackPanel", "BackYesBtn", "BackNoBtn", "BackTxt");
		// The shown slide stands at x 0, the next ones at 1 and 2, as the slide moves expect.
		store.gameobj_arr = new GameObject[] { store.coinPurIconPackTexture1.gameObject, store.coinPurIconPackTexture2.gameObject, store.coinPurIconPackTexture3.gameObject };
		for (int i = 0; i < 3; i++) {
			store.gameobj_arr [i].transform.position = new Vector3 (i, 0, 0);
		}
		Place (store.backButton, 0.02f, 0.9f);
		Place (store.collectedCoins, 0.98f, 0.9f);
		Place (store.buyButton, 0.98f, 0.1f);
		Place (store.coinPackButton, 0.5f, 0.5f);
		Place (store.leftButton, 0, 0.5f);
		Place (store.rightButton, 1, 0.5f);
		Place (store.yesButton, 0.4f, 0.3f);
		Place (store.noButton, 0.6f, 0.3f);
		Place (store.purchaseView, 0.5f, 0.5f);
		Place (store.topPanelView, 0.5f, 1);
		Place (store.bottomPanelView, 0.5f, 0);
		Place (store.loadingView, 0.5f, 0.5f);
		Place (store.BackPanel, 0.5f, 0.5f);
		Place (store.BackYesBtn, 0.4f, 0.3f);
		Place (store.BackNoBtn, 0.6f, 0.3f);
	}

	static GameObject Make (string name, params Type[] components)
	{
		GameObject g = new GameObject (name);
		foreach (Type t in components) {
			g.AddComponent (t);
		}
		return g;
	}

	static T[] Assets<T> (params string[] names) where T : UnityEngine.Object, new()
	{
		return names.Select (n => new T { name = n }).ToArray ();
	}

	static T[] Assets<T> (string name, int count) where T : UnityEngine.Object, new()
	{
		return Assets<T> (Enumerable.Range (1, count).Select (i => name + i).ToArray ());
	}

	/// <summary>
	/// Fills each empty public field with an object named after it: a panel (with its Image), a
	/// component on an object of its own, or a blank asset.
	/// </summary>
	static T Fill<T> (T behaviour) where T : MonoBehaviour
	{
		foreach (FieldInfo f in typeof(T).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			Type type = f.FieldType;
			if (f.GetValue (behaviour) != null || !typeof(UnityEngine.Object).IsAssignableFrom (type)) {
				continue;
			}
			if (type == typeof(GameObject)) {
				f.SetValue (behaviour, Make (f.Name, typeof(Image)));
			} else if (typeof(Component).IsAssignableFrom (type)) {
				GameObject g = Make (f.Name, type == typeof(Button) ? new[] { typeof(Image) } : new Type[0]);
				Component c = g.AddComponent (type);
				if (c is GUITexture) {
					((GUITexture)c).texture = new Texture2D { name = f.Name };
				}
				f.SetValue (behaviour, c);
			} else {
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (type);
				asset.name = f.Name;
				f.SetValue (behaviour, asset);
			}
		}
		return behaviour;
	}

	static GameObject Field (MonoBehaviour behaviour, string name)
	{
		object value = behaviour.GetType ().GetField (name).GetValue (behaviour);
		return value as GameObject ?? ((Component)value).gameObject;
	}

	static void Under (MonoBehaviour behaviour, string parent, params string[] children)
	{
		foreach (string child in children) {
			Field (behaviour, child).transform.parent = Field (behaviour, parent).transform;
		}
	}

	/// <summary>At that viewport point; the scripts set the insets that they size themselves.</summary>
	static void Place (GUITexture texture, float x, float y, Rect inset = default(Rect))
	{
		texture.transform.position = new Vector3 (x, y, 0);
		texture.pixelInset = inset;
	}
}
