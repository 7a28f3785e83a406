/*
 * Runs the level's rules through trigger and collision callbacks on an object that carries a
 * TrackCart, alongside the cars named TrainCar1 and TrainCar2. Tagged markers along the track
 * start barrier and passing-train animations, reopen signals after timed coroutines, drop rocks,
 * pause for the tutorial and derail the train when it takes a turn too fast. A level ends either
 * by resting long enough in the stop trigger, which unlocks the next level in PlayerPrefs, or by a
 * barrier hit or derailment, which shows the fail panel. IsAdShow lets only the first outcome show
 * a panel and ads, and both outcomes freeze the game with Time.timeScale 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZenFulcrum.Track
{

	public class GamePlay : MonoBehaviour {

		public GameObject CockpitCam,OrbitCam,PassengerViewCam;
		/// <summary>
		/// camIndex selects the active camera (0 cockpit, 1 orbit, 2 passenger). stopSteps counts
		/// physics steps spent inside the stop trigger.
		/// </summary>
		int camIndex = 0;
		int stopSteps = 0;

		public GameObject LevelCompletePanel,LevelFailPanel,InstructionPanel,PlayButton;
		public GameObject SpeedLimitText;

		public Slider SpeedSlider;

		/// <summary>
		/// Set by whichever of completion, barrier hit or derailment comes first. The others then
		/// still run their steps outside the guard but skip panel, ads and unlocking.
		/// </summary>
		bool IsAdShow = false;


		void Start () {
			
		}

		/// <summary>
		/// Cycles cockpit, orbit, passenger, then back to cockpit. Assumes only the cockpit camera
		/// is active while camIndex is 0.
		/// </summary>
		public void OnChangeCamView()
		{
			if (camIndex == 0) { 
				CockpitCam.SetActive (false);
				OrbitCam.SetActive (true);
				camIndex++;
			}
			else if (camIndex == 1)
			{
				OrbitCam.SetActive (false);
				PassengerViewCam.SetActive (true);
				camIndex++;
			}
			else if (camIndex == 2) {
				PassengerViewCam.SetActive (false);
				CockpitCam.SetActive (true);
				camIndex = 0;
			}
		}

		/// <summary>
		/// Unity calls this once per physics step while the colliders overlap. stopSteps is checked
		/// before it is incremented and is never reset, so completion runs on the 102nd step spent
		/// inside StopPoint triggers, when stopSteps is 101.
		/// </summary>
		void OnTriggerStay(Collider Other)
		{
			if (Other.gameObject.CompareTag ("StopPoint")) {
				if (stopSteps > 100) {
					
					Debug.Log ("Complete");

					Destroy (Other.gameObject);

					if (IsAdShow == false) {
						IsAdShow = true;
						LevelCompletePanel.SetActive (true);

						AdsScript.RemoveTopLeftBanner ();
						AdsScript.RemoveBottomLeftBanner ();
						AdsScript.ShowTopRightBanner ();
						AdsScript.ShowAdOnLevelCompleteOrPause ();

						// Zero time scale also halts physics and any scaled WaitForSeconds, so a
						// pending WaitForLevelFailPanel stays paused.
						Time.timeScale = 0;
						// Unlocking sits inside the guard, so a run that already failed never
						// unlocks.
						UnlockLevels ();
					} 
				}
				stopSteps++;
			}
		}
			

		void OnCollisionEnter(Collision Col)
		{
			if (Col.gameObject.CompareTag ("Barrier")) {

				// The crash sound plays on every barrier hit, even after the level has ended; only
				// the panel and ads are guarded.
				GameObject.Find ("Directional Light").GetComponent<AudioSource> ().Play();

				if (IsAdShow == false) {
					IsAdShow = true;

					LevelFailPanel.SetActive (true);
					GameObject.Find ("HitBarrierText").GetComponent<Text> ().enabled = true;

					AdsScript.RemoveTopLeftBanner ();
					AdsScript.RemoveBottomLeftBanner ();
					AdsScript.ShowTopRightBanner ();
					AdsScript.ShowAdOnLevelFail ();

					Time.timeScale = 0;
				}
			}
		}

		/// <summary>
		/// The checks are independent ifs, chosen by the tag. GameObject.Find returns only active
		/// objects, so each named object must exist and be active in the level, or the GetComponent
		/// call on the null result throws.
		/// </summary>
		void OnTriggerEnter(Collider Other)
		{
			if (Other.gameObject.CompareTag ("Signal")) {
				GameObject.Find ("SignalBarrier").GetComponent<Animator> ().enabled = true;
				GameObject.Find ("Signal2Barrier").GetComponent<Animator> ().enabled = true;
			}

			if (Other.gameObject.CompareTag ("Signal2")) {
				GameObject.Find ("SignalBarrier").GetComponent<Animator> ().enabled = true;
			}

			if (Other.gameObject.CompareTag ("ReachSignal")) {
				GameObject.Find ("PassingTrain").GetComponent<Animator> ().enabled = true;
				// StartCoroutine with a string looks the method up by name, so these coroutine
				// names must stay as written.
				StartCoroutine ("WaitForSignalOpenning");
			}

			if (Other.gameObject.CompareTag ("ReachSignal2")) {
				GameObject.Find ("PassingTrain2").GetComponent<Animator> ().enabled = true;
				StartCoroutine ("WaitForSignalOpenning2");
			}

			if (Other.gameObject.CompareTag ("LandSliding")) {
				GameObject.Find ("LandSlidingText").GetComponent<Text> ().enabled = true;
				GameObject.Find ("RockSlide").GetComponent<Rigidbody> ().isKinematic = false;
				GameObject.Find ("RockSlide2").GetComponent<Rigidbody> ().isKinematic = false;
				StartCoroutine ("WaitForLandSlidingTextClose");
			}

			if (Other.gameObject.CompareTag ("CheckPost")) {
				GameObject.Find ("CheckPostText").GetComponent<Text> ().enabled = true;
				GameObject.Find ("CheckPostBarrier").GetComponent<Animator> ().enabled = true;
				GameObject.Find ("SignalLightCP").GetComponent<Light> ().color = Color.red;
				GameObject.Find ("SignalLightCP2").GetComponent<Light> ().color = Color.red;
			}
			// Unlike CheckPost, this hides the check-post text and starts the five-second wait
			// before the lights go green and the barrier opens.
			if (Other.gameObject.CompareTag ("ReachCheckPost")) {
				GameObject.Find ("CheckPostBarrier").GetComponent<Animator> ().enabled = true;
				GameObject.Find ("SignalLightCP").GetComponent<Light> ().color = Color.red;
				GameObject.Find ("SignalLightCP2").GetComponent<Light> ().color = Color.red;
				GameObject.Find ("CheckPostText").GetComponent<Text> ().enabled = false;
				StartCoroutine ("WaitForCheckPostSignalOpenning");
			}

			// The trigger is destroyed so the tutorial pause fires once per load. Time stays at 0
			// until other code changes it.
			if (Other.gameObject.CompareTag ("Tutorial")) {
				Destroy (Other.gameObject);
				SpeedLimitText.SetActive (true);
				InstructionPanel.SetActive (true);
				PlayButton.SetActive (true);
				Time.timeScale = 0;
			}

			if (Other.gameObject.CompareTag ("TurnCollider1")) {
				// Only speeds strictly above 25 derail: a slider value of 25 passes the turn, 25.1
				// does not.
				if (SpeedSlider.value > 25 ) {
					GameObject.Find ("TurnColliderOneCam").GetComponent<Camera>().enabled=true;
					DeTrackTrain ();
				}
			}

			if (Other.gameObject.CompareTag ("TurnCollider2")) {
				if (SpeedSlider.value > 25) {
					GameObject.Find ("TurnColliderTwoCam").GetComponent<Camera> ().enabled=true;
					DeTrackTrain ();
				}
			}

			if (Other.gameObject.CompareTag ("TurnCollider3")) {
				if (SpeedSlider.value > 25) {
					GameObject.Find ("TurnColliderThreeCam").GetComponent<Camera> ().enabled=true;
					DeTrackTrain ();
				}
			}

			if (Other.gameObject.CompareTag ("TurnCollider4")) {
				if (SpeedSlider.value > 25) {
					GameObject.Find ("TurnColliderFourCam").GetComponent<Camera> ().enabled=true;
					DeTrackTrain ();
				}
			}
		}

		/// <summary>
		/// WaitForSeconds uses scaled time, so every delay here stops while Time.timeScale is 0.
		/// </summary>
		IEnumerator WaitForLandSlidingTextClose()
		{
			yield return new WaitForSeconds (3f);
			GameObject.Find ("LandSlidingText").GetComponent<Text> ().enabled = false;
		}

		/// <summary>
		/// Five seconds after the passing train starts, all four lights go green and both barriers
		/// get SignalOpen. The second variant does this for two lights and one barrier.
		/// </summary>
		IEnumerator WaitForSignalOpenning()
		{
			yield return new WaitForSeconds (5f);
			GameObject.Find ("SignalLight").GetComponent<Light>().color=Color.green;
			GameObject.Find ("SignalLight2").GetComponent<Light>().color=Color.green;
			GameObject.Find ("SignalLight3").GetComponent<Light>().color=Color.green;
			GameObject.Find ("SignalLight4").GetComponent<Light>().color=Color.green;
			GameObject.Find ("SignalBarrier").GetComponent<Animator> ().SetBool ("SignalOpen", true);
			GameObject.Find ("Signal2Barrier").GetComponent<Animator>().SetBool("SignalOpen",true);
		}

		IEnumerator WaitForSignalOpenning2()
		{
			yield return new WaitForSeconds (5f);
			GameObject.Find ("SignalLight").GetComponent<Light>().color=Color.green;
			GameObject.Find ("SignalLight2").GetComponent<Light>().color=Color.green;
			GameObject.Find ("SignalBarrier").GetComponent<Animator> ().SetBool ("SignalOpen", true);
		}

		IEnumerator WaitForCheckPostSignalOpenning()
		{
			yield return new WaitForSeconds (5f);
			GameObject.Find ("SignalLightCP").GetComponent<Light> ().color = Color.green;
			GameObject.Find ("SignalLightCP2").GetComponent<Light> ().color = Color.green;
			GameObject.Find ("CheckPostBarrier").GetComponent<Animator> ().SetBool ("SignalOpen", true);
		}

		/// <summary>
		/// Turns off TrackCart on this object and on both cars and enables the cars' box colliders,
		/// then defers the fail result by three seconds.
		/// </summary>
		void DeTrackTrain()
		{
			GameObject.Find ("Directional Light").GetComponent<AudioSource> ().Play();
			GetComponent<TrackCart> ().enabled = false;
			GameObject.Find ("TrainCar1").GetComponent<TrackCart> ().enabled = false;
			GameObject.Find ("TrainCar2").GetComponent<TrackCart> ().enabled = false;
			GameObject.Find ("TrainCar1").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("TrainCar2").GetComponent<BoxCollider> ().enabled = true;

			StartCoroutine ("WaitForLevelFailPanel");
		}

		/// <summary>
		/// The guard is checked after the wait, so a completion or barrier hit within those three
		/// seconds keeps this panel from showing.
		/// </summary>
		IEnumerator WaitForLevelFailPanel()
		{
			yield return new WaitForSeconds (3f);
			if (IsAdShow == false) {

				IsAdShow = true;

				LevelFailPanel.SetActive (true);
				GameObject.Find ("SpeedLimitText").GetComponent<Text> ().enabled = true;

				AdsScript.RemoveTopLeftBanner ();
				AdsScript.RemoveBottomLeftBanner ();
				AdsScript.ShowTopRightBanner ();
				AdsScript.ShowAdOnLevelFail ();

				Time.timeScale = 0;
			}
		}

		/// <summary>
		/// Advances "Level" and writes "T" to the next level's unlock key, which MainMenu.Start
		/// reads. For example, Level 3 becomes 4 and sets "LevelFourUnlock". A Level of 15, or any
		/// value outside 1 to 14, changes nothing.
		/// </summary>
		void UnlockLevels()
		{
			if (PlayerPrefs.GetInt ("Level") == 1) {
				PlayerPrefs.SetInt ("Level", 2);
				PlayerPrefs.SetString ("LevelTwoUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 2){
				PlayerPrefs.SetInt ("Level", 3);
				PlayerPrefs.SetString ("LevelThreeUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 3){
				PlayerPrefs.SetInt ("Level", 4);
				PlayerPrefs.SetString ("LevelFourUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 4){
				PlayerPrefs.SetInt ("Level", 5);
				PlayerPrefs.SetString ("LevelFiveUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 5){
				PlayerPrefs.SetInt ("Level", 6);
				PlayerPrefs.SetString ("LevelSixUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 6){
				PlayerPrefs.SetInt ("Level", 7);
				PlayerPrefs.SetString ("LevelSevenUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 7){
				PlayerPrefs.SetInt ("Level", 8);
				PlayerPrefs.SetString ("LevelEightUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 8){
				PlayerPrefs.SetInt ("Level", 9);
				PlayerPrefs.SetString ("LevelNineUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 9){
				PlayerPrefs.SetInt ("Level", 10);
				PlayerPrefs.SetString ("LevelTenUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 10){
				PlayerPrefs.SetInt ("Level", 11);
				PlayerPrefs.SetString ("LevelElevenUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 11){
				PlayerPrefs.SetInt ("Level", 12);
				PlayerPrefs.SetString ("LevelTwelveUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 12){
				PlayerPrefs.SetInt ("Level", 13);
				PlayerPrefs.SetString ("LevelThirteenUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 13){
				PlayerPrefs.SetInt ("Level", 14);
				PlayerPrefs.SetString ("LevelFourteenUnlock", "T");
			}
			else if(PlayerPrefs.GetInt ("Level") == 14){
				PlayerPrefs.SetInt ("Level", 15);
				PlayerPrefs.SetString ("LevelFifteenUnlock", "T");
			}
		}

	}
}
