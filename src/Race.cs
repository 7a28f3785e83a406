using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Hold-to-accelerate, release-to-brake throttle on a slider; the shown speed is four times the
/// slider value.
/// </summary>
public class Race : MonoBehaviour, IPointerDownHandler,IPointerUpHandler 
{
	public Slider RaceBrakeSlider;
	public Text SpeedText;
	int GetSpeed;

	//Race the slider with mouse or touch.
	public void OnPointerDown(PointerEventData data)
	{
		// A press starts acceleration only at slider values up to 40, so pressing above that does
		// nothing.
		if (RaceBrakeSlider.value <= 40)
		{
			// Stop the opposite ramp first, or both would change the slider at once.
			StopCoroutine ("Brake");
			StartCoroutine ("Acceleration");
		}
	}

	//Break the slider with taking off mouse or touch.
	public void OnPointerUp(PointerEventData data) 
	{
		StopCoroutine ("Acceleration");
		// Stop a brake still running from an earlier release, or two would lower the slider at once.
		StopCoroutine ("Brake");
		StartCoroutine("Brake");
	}

	IEnumerator Acceleration()
	{
		while (true) {
			// Adds 1 every 0.1 s, about 10 units a second; the Slider clamps to its max.
			RaceBrakeSlider.value = RaceBrakeSlider.value + 1.0f;
			SpeedText.text = (RaceBrakeSlider.value * 4).ToString ();
			yield return new WaitForSeconds (.1f);	
		}
	}

	IEnumerator Brake()
	{
		while (true) {
			RaceBrakeSlider.value = RaceBrakeSlider.value - 1.0f;
			// Reads back the shown speed, so SpeedText must hold a whole number, or int.Parse
			// throws.
			GetSpeed = int.Parse (SpeedText.text);
			// At 0 the text snaps to "0"; above 0 it drops 4 per step, in line with the 1-unit
			// slider step.
			if (RaceBrakeSlider.value == 0) {
				SpeedText.text = RaceBrakeSlider.value.ToString ();
			}

			else
			{
				SpeedText.text = (GetSpeed - 4).ToString ();
			}

			// Braking is five times slower than acceleration, 1 unit per 0.5 s against 1 per 0.1
			// s.
			yield return new WaitForSeconds (.5f);	
		}
	}
}
