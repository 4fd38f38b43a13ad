/*
 * Drives the player's boat in a Unity race and shows the race result. Each physics step after the
 * shared GlobalController sets startgame, it turns tilt or keyboard input into motor, brake and
 * steering values on four WheelColliders and tilts the rider model. Speed, top speed, lap state,
 * rank and wrong-way status are shared through that GlobalController. When a lap is flagged
 * complete, it ranks five stored times, fills the result panel and adds coins saved in
 * PlayerPrefs. It also counts nitro pickups, spends them for a timed top-speed boost, and keeps a
 * saved pose for the wrong-way reset.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CarControll : MonoBehaviour
{
		Vector3 current_pos_before_wrongway;
		Quaternion current_rotation_before_wrongway;
		private GlobalController globalController;
		private GameController gameController;
		private Vector3 screenPoint;
		private Vector3 swimerPos;
		public WheelCollider wheelFL;
		public WheelCollider wheelFR;
		public WheelCollider wheelRL;
		public WheelCollider wheelRR;
		public GameObject boatRider;
		/// <summary>
		/// Set to 1 once a lean tween has started, so a steady turn starts only one tween; cleared
		/// when the rider is returned upright.
		/// </summary>
		int rotFlag;
		/// <summary>
		/// Mirror of rotFlag for the upright tween: set to 1 once the return-to-zero tween starts,
		/// cleared when a new lean begins.
		/// </summary>
		int reverseRotFlag;
		private float minSpeed = 20f;

		private float speedFactor;
		private float curentSteerAngle;
		private float maxTorque = 80f;
		/// <summary>
		/// Body speed at which steering reaches its narrowest angle; speeds at or above it all
		/// steer at highSpeedSteerAngle.
		/// </summary>
		private float lowestSteerAtSpeed = 60f;
		private float highSpeedSteerAngle = 2f;
		private float lowSpeedSteerAngle = 12f;
		private float decellarationSpeed = 50f;
		private float moveHorizontal;
		private float moveVertical;
		private float reverseDistance;
		private float maxBrakeTorque = 150f;
		private Vector3 wheelPosition;
		private Vector3 waterSplashPos;
		/// <summary>
		/// The grip and slip stiffness pairs are the two sets setSlip switches between; the grip
		/// values are read from the rear-right wheel in setValues.
		/// </summary>
		private float mySidewayFriction;
		private float myForwardFriction;
		private float slipSidewayFriction;
		private float slipForwardFriction;
		public GameObject resultUIPanel;
		public Text gameover_rank;
		public Text gameover_playername;
		public Text gameover_time;
		/// <summary>
		/// Rank, name and time columns for the result panel, built in callShowResult and shown
		/// later by showUIPannel.
		/// </summary>
		private string gameOverString_srlno = string.Empty;
		private string gameOverString_playername = string.Empty;
		private string gameOverString_time = string.Empty;
		/// <summary>
		/// Update calls callShowResult every frame once the lap is complete, so this flag limits
		/// the ranking and panel to one run.
		/// </summary>
		private bool alreadyCalledUImeth = false;
		AudioSource source;
		public Text rewardtxt;
		public Text coinTxt;
		public Sprite[] nitro_image_arr;
		public Button nitroBtn;
		public Image gamescene_nitro_full_img;
		/// <summary>
		/// False for 3 seconds after a nitro is spent, so the button cannot stack boosts during
		/// that time.
		/// </summary>
		private bool nitroclickedStatus = true;
		public Material boat_textureMaterial;
		public Material rider_textureMaterial;
		public Texture[] boatTeture_arr;
		public Texture[] riderTeture_arr;
		public GameObject lenseWet;

		void Awake ()
		{

				//set nitro image			
				nitroBtn.image.sprite = nitro_image_arr [0];	
				// The nitro count in PlayerPrefs is reset to zero at the start of each race,
				// matching the empty button sprite set above.
				PlayerPrefs.SetInt ("nitronumber", 0);
				source = GetComponent<AudioSource> ();
				Invoke ("playBoatSound", 4.25f);
				nitroclickedStatus = true;
				lenseWet.SetActive (false);
		}

		void Start ()
		{

				// Must run before setBoatAndRiderTextureAndSpeed and setValues, which both write
				// to globalController.
				GameObject go = GameObject.FindWithTag ("GlobalController");
				if (go != null) {
						globalController = go.GetComponent<GlobalController> ();
				}
				//set selected boat id for use
				setBoatAndRiderTextureAndSpeed ();

				current_pos_before_wrongway = transform.position;
				current_rotation_before_wrongway = transform.rotation;
				// The pose is saved every 3.5 seconds, but only while not going the wrong way. The
				// reset restores both the position and the rotation.
				InvokeRepeating ("check_current_pos_before_worngway", 0f, 3.5f);

				// Holds 999 until callShowResult writes the player's finishing place.
				globalController.myBoatPosition = 999;
				globalController.startRiderJoySorrowAnimation = false;
				rigidbody.centerOfMass = new Vector3 (0, -.039f, 0);
				rigidbody.centerOfMass = new Vector3 (0, 0, .2f);
				setValues ();
				rotFlag = reverseRotFlag = 0;
		}

		void setValues ()
		{
				mySidewayFriction = wheelRR.sidewaysFriction.stiffness;
				myForwardFriction = wheelRR.forwardFriction.stiffness;
				slipForwardFriction = .04f;
				slipSidewayFriction = .02f;
				reverseDistance = 0f;
				resultUIPanel.SetActive (false);
				globalController.IsLapCompleted = false;
				globalController.lapNnum = 1;


		}

		/// <summary>
		/// Wheel forces are only applied once the shared controller sets startgame; before that the
		/// wheels keep their current torques.
		/// </summary>
		void FixedUpdate ()
		{
				if (globalController.startgame) {
						ControlBikeMovement ();
				}
		}

		void Update ()
		{

				if (globalController.IsLapCompleted)
						callShowResult ();

				if (Time.frameCount % 30 == 0) {
						System.GC.Collect ();
				}


		}

		void ControlBikeMovement ()
		{
		
				if (Screen.dpi > 0) {//In device
						if (globalController.startgame) {
								if (!globalController.reverseBool) {
										moveVertical = 1f;
								} else {
										moveVertical = -1;
								}

						}
						moveHorizontal = Input.acceleration.x;
				} else {//In editor
						if (globalController.startgame) {
								// In the editor, a pressed vertical axis overrides the automatic
								// throttle; with no key held, the boat drives full forward or full
								// reverse according to reverseBool.
								if (Input.GetAxis ("Vertical") != 0f) {
										moveVertical = Input.GetAxis ("Vertical");
								} else {
										if (!globalController.reverseBool) {
												moveVertical = 1f;
										} else {
												moveVertical = -1;
										}
								}
						}
						moveHorizontal = Input.GetAxis ("Horizontal");
				}

		
				// Speed is derived from the rear-left wheel's rotation rate and then rounded; e.g.
				// radius 0.5 and 100 rpm give 6*0.5*100*60/1000 = 18.
				globalController.currentSpeed = 6 * wheelRL.radius * wheelRL.rpm * 60 / 1000;
				globalController.currentSpeed = Mathf.Round (globalController.currentSpeed);
				if (playSoundOrNot ()) {
						// Pitch scales with the fraction of top speed, so 70 against a top speed
						// of 140 plays at 0.5; while the pause panel is open the engine sound is
						// silenced by pitch 0.
						source.pitch = 1f * 1f / globalController.boatTopSpeed * (globalController.currentSpeed);
				} else {
						source.pitch = 0f;
				}


				// Rolling backward faster than 10 while not in reverse mode clamps the front
				// wheels with the full brake torque.
				if (globalController.currentSpeed < -10f && !globalController.reverseBool) {
						wheelFL.brakeTorque = maxBrakeTorque;
						wheelFR.brakeTorque = maxBrakeTorque;
				} else {
						wheelFL.brakeTorque = 0f;
						wheelFR.brakeTorque = 0f;
				}


				// Motor torque is only applied below top speed; at or above it the rear wheels
				// coast, which caps speed near boatTopSpeed.
				if (globalController.currentSpeed < globalController.boatTopSpeed) {
						wheelRR.motorTorque = maxTorque * moveVertical;
						wheelRL.motorTorque = maxTorque * moveVertical;

						Debug.Log ("============back move if part===" + Time.deltaTime);
				} else {
						wheelRR.motorTorque = 0;
						wheelRL.motorTorque = 0;
						Debug.Log ("============back move else part===" + Time.deltaTime);

				}
				// Lerp clamps the factor to 0..1, so steering narrows from 12 to 2 degrees as body
				// speed rises; e.g. 30 gives a factor of 0.5 and 7 degrees, and a tilt of 0.5
				// makes it 3.5.
				speedFactor = rigidbody.velocity.magnitude / lowestSteerAtSpeed;
				curentSteerAngle = Mathf.Lerp (lowSpeedSteerAngle, highSpeedSteerAngle, speedFactor);
				curentSteerAngle *= moveHorizontal;
				wheelFL.steerAngle = curentSteerAngle;
				wheelFR.steerAngle = curentSteerAngle;
				// Steering within one degree of straight counts as straight and returns the rider
				// upright.
				if (curentSteerAngle > 1f || curentSteerAngle < -1) {
						CallMoveWithSwing (curentSteerAngle);
				} else {
						CallMoveWithSwing_reverse ();
				}
		}

		void ReverseSlip ()
		{
				if (globalController.currentSpeed < 0f) {
						setSlip (slipForwardFriction, slipSidewayFriction);
				} else {
						setSlip (myForwardFriction, mySidewayFriction);
				}
		}

		/// <summary>
		/// Lean direction is fixed when the lean starts; turning from one side to the other without
		/// passing through the straight zone does not start a new tween.
		/// </summary>
		void CallMoveWithSwing (float strAngle)
		{
				if (rotFlag == 0) {
						reverseRotFlag = 0;
						rotFlag++;
						if (strAngle > 0f) {
								iTween.RotateTo (boatRider, iTween.Hash ("z", -10, "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.none, "islocal", true));
						} else {
								iTween.RotateTo (boatRider, iTween.Hash ("z", 10, "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.none, "islocal", true));
						}
				}
		}

		void CallMoveWithSwing_reverse ()
		{
				if (reverseRotFlag == 0) {
						reverseRotFlag++;
						rotFlag = 0;
						iTween.RotateTo (boatRider, iTween.Hash ("z", 0, "time", 0.7, "easeType", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.none, "islocal", true));
				}
		}


		void BikeHandBrake ()
		{
		}


		/// <summary>
		/// WheelFrictionCurve is a struct, so each curve is copied, changed and assigned back for
		/// the change to reach the wheel; only the rear wheels are altered.
		/// </summary>
		void setSlip (float currentForwardFriction, float currentSidewaysFriction)
		{
				WheelFrictionCurve wfcFlocal = wheelRR.forwardFriction;

				wfcFlocal.stiffness = currentForwardFriction;
				wheelRR.forwardFriction = wfcFlocal;
				WheelFrictionCurve wfcFloca2 = wheelRL.forwardFriction;

				wfcFloca2.stiffness = currentForwardFriction;
				wheelRL.forwardFriction = wfcFloca2;

				WheelFrictionCurve wfcFloca3 = wheelRR.sidewaysFriction;

				wfcFloca3.stiffness = currentSidewaysFriction;
				wheelRR.sidewaysFriction = wfcFloca3;
				WheelFrictionCurve wfcFloca4 = wheelRL.sidewaysFriction;

				wfcFloca4.stiffness = currentSidewaysFriction;
				wheelRL.sidewaysFriction = wfcFloca4;
		}



		void callShowResult ()
		{
				if (!alreadyCalledUImeth) {
						alreadyCalledUImeth = true;
						wheelRR.motorTorque = 0;
						wheelRL.motorTorque = 0;
						// The brake torque takes the numeric top-speed value, stopping the rear
						// wheels once the race is over.
						wheelRR.brakeTorque = globalController.boatTopSpeed;
						wheelRL.brakeTorque = globalController.boatTopSpeed;


						string ranklist_str = PlayerPrefs.GetString ("rankString", string.Empty);
						string[] myranklist_arr = ranklist_str.Split (',');
						gameOverString_srlno = gameOverString_playername = gameOverString_time = string.Empty;
						Dictionary<string,int> ranklist = new Dictionary<string, int> ();
						// Each rival time is stored as a string with 999 as the default; int.Parse
						// throws if a stored value is not a whole number.
						ranklist.Add ("Player A", int.Parse (PlayerPrefs.GetString ("Player A", "999")));
						ranklist.Add ("Player B", int.Parse (PlayerPrefs.GetString ("Player B", "999")));
						ranklist.Add ("Player C", int.Parse (PlayerPrefs.GetString ("Player C", "999")));
						ranklist.Add ("Player D", int.Parse (PlayerPrefs.GetString ("Player D", "999")));
						ranklist.Add ("Player E", int.Parse (PlayerPrefs.GetString ("Player E", "999")));
		
						// Sorted ascending, so the lowest time gets place 1.
						var items = from pair in ranklist
								orderby pair.Value ascending
								select pair;
		
						int i = 1;
						foreach (KeyValuePair<string, int> pair in items) {
								// The "Player E" entry is shown under the name saved as myname,
								// and its place becomes myBoatPosition, which also starts the
								// rider's result animation.
								if (pair.Key.ToString ().Equals ("Player E")) {
										globalController.myBoatPosition = i;
					
										globalController.startRiderJoySorrowAnimation = true;
					
										gameOverString_srlno = gameOverString_srlno + i + ".\n";
										gameOverString_playername = gameOverString_playername + PlayerPrefs.GetString ("myname", "you").Trim () + "\n";
										gameOverString_time = gameOverString_time + pair.Value + " Sec\n";
								} else {
										gameOverString_srlno = gameOverString_srlno + i + ".\n";
										gameOverString_playername = gameOverString_playername + pair.Key + "\n";
										gameOverString_time = gameOverString_time + pair.Value + " Sec\n";
								}
								i++;
						}
						// The panel appears 2.5 seconds later so the boat can come to rest first.
						Invoke ("showUIPannel", 2.5f);
				}

		}

		void showUIPannel ()
		{
				globalController.currentSpeed = 0f;
				int coins = 0;
				string rewardString = string.Empty;
				// Only places 1 to 3 earn coins (100, 50, 25); any other place adds nothing and
				// leaves the reward text empty.
				if (globalController.myBoatPosition == 1) {
						coins = 100;
						rewardString = "You earned 100 coins";
				}
				if (globalController.myBoatPosition == 2) {
						coins = 50;
						rewardString = "You earned 50 coins";
				}
				if (globalController.myBoatPosition == 3) {
						coins = 25;
						rewardString = "You earned 25 coins";
				}

				// Coins are kept as a string, defaulting to 100; e.g. a stored 100 and a second
				// place save and show 150.
				int temp_coin = int.Parse (PlayerPrefs.GetString ("coins", "100"));
				temp_coin += coins;
				PlayerPrefs.SetString ("coins", temp_coin + string.Empty);
				resultUIPanel.SetActive (true);

				gameover_rank.text = gameOverString_srlno;
				gameover_playername.text = gameOverString_playername;
				gameover_time.text = gameOverString_time;
				rewardtxt.text = rewardString;
				coinTxt.text = "$" + temp_coin;
		}

		void playBoatSound ()
		{
				source.Play ();
		}

		bool playSoundOrNot ()
		{
				bool _flag = true;
				if (PlayerPrefs.GetString ("pause_panel_open", "no") == "yes") {
						_flag = false;
				}	
				return _flag;
		}

		void OnCollisionEnter (Collision col)
		{
		   // Hitting an object tagged mainroad shows the wet-lens overlay for 2 seconds.
		   if (col.gameObject.tag == "mainroad") {
						showLenseWetEffect ();
						Invoke ("hideLenseWetEffect", 2f);
				}
		}

		void OnTriggerEnter (Collider other)
		{
				// The pickup is deactivated so it counts once; the stored count is incremented
				// without an upper limit.
				if (other.gameObject.tag == "nitro") {
						other.gameObject.SetActive (false);
						int nitro_number = PlayerPrefs.GetInt ("nitronumber", 0);
						PlayerPrefs.SetInt ("nitronumber", (nitro_number + 1));
						AddNitro ();
				}
		}

		void setBoatAndRiderTextureAndSpeed ()
		{
				// The selected boat index picks both textures, so both texture arrays need an
				// entry for every index used; speed defaults to 140.
				int boatId = PlayerPrefs.GetInt ("selectedboat", 0);
				int boatSpeed = PlayerPrefs.GetInt ("selectedboatspeed", 140);
				boat_textureMaterial.mainTexture = boatTeture_arr [boatId];
				rider_textureMaterial.mainTexture = riderTeture_arr [boatId];
				globalController.boatTopSpeed = boatSpeed;
		}

		void AddNitro ()
		{

				int nitro_number = PlayerPrefs.GetInt ("nitronumber", 0);		
				
				// Only the display is capped at 4 nitros; e.g. 3 stored pickups fill the gauge to
				// 0.75.
				if (nitro_number > 4)
						nitro_number = 4;

				if (nitro_number > 0) {
						nitroBtn.image.sprite = nitro_image_arr [1];
						float fillnum = (float)(nitro_number * 1) / 4;						
						gamescene_nitro_full_img.fillAmount = fillnum;
										
				}
				
		
		}

		public void nitroBtn_Clicked ()
		{
				int nitro_number = PlayerPrefs.GetInt ("nitronumber", 0);
				// A nitro is spent only if one is stored and the 3-second cooldown has passed;
				// e.g. 3 stored leaves 2 and a gauge fill of 0.5.
				if (nitro_number > 0 && nitroclickedStatus == true) {
						if ((nitro_number - 1) <= 0) {
								nitroBtn.image.sprite = nitro_image_arr [0];
						}
						PlayerPrefs.SetInt ("nitronumber", nitro_number - 1);
						
						float _fillsum = (float)((nitro_number - 1) * 1) / 4;
						gamescene_nitro_full_img.fillAmount = _fillsum;
						//Animate boat speed
						ApplyNitro ();
						DisableNitroBtnForFewSecond ();
						Invoke ("EnableNitroBtn", 3f);
				}
				
			
		}

		void ApplyNitro ()
		{		
				// The boost adds 20 to top speed and resetBoatTopSpeed subtracts the same 20 after
				// 3 seconds, matching the button cooldown.
				globalController.boatTopSpeed = globalController.boatTopSpeed + 20;
				Invoke ("resetBoatTopSpeed", 3f);
		}

		void resetBoatTopSpeed ()
		{
				globalController.boatTopSpeed = globalController.boatTopSpeed - 20;
		}

		void DisableNitroBtnForFewSecond ()
		{
				nitroclickedStatus = false;
		}

		void EnableNitroBtn ()
		{
				nitroclickedStatus = true;
		}

		void showLenseWetEffect ()
		{
				lenseWet.SetActive (true);
		}

		void hideLenseWetEffect ()
		{
				lenseWet.SetActive (false);
		}

		public void check_current_pos_before_worngway ()
		{
				// A pose saved while going the wrong way would send the reset back into the wrong
				// direction, so those moments are skipped.
				if (!globalController.wrongWay) {
						current_pos_before_wrongway = transform.position;
						current_rotation_before_wrongway = transform.rotation;
				}
		}

		/// <summary>
		/// Only the transform is restored; the rigidbody's velocity is left as it was.
		/// </summary>
		public void tap_to_reset_clicked ()
		{
				transform.position = current_pos_before_wrongway;
				transform.rotation = current_rotation_before_wrongway;
		}
}
