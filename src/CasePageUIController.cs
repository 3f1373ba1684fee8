/*
 * Shows the current case page. On enable it turns on its video player and shows the remaining
 * time. During tutorial steps 26 and 27 it also pulses the remaining time green and explains it
 * through the OS assistant. After 15 s it stops the pulse and moves the tutorial on to step 28.
 * Disabling the page turns the video player off again.
 */
using Pixelplacement;
using Pixelplacement.TweenSystem;
using TMPro;
using UnityEngine;

public class CasePageUIController : MonoBehaviourWait
{
	private void OnEnable()
	{
		this.videoPlayer.SetActive(true);
		this.RemainingTime.text = "(Remaining Time:" + this.currCaseController.GetRemainingTime() + ")";
		if (this.tController.CurrentTutorialStep == 26 || this.tController.CurrentTutorialStep == 27)
		{
			// Ping-pong looping tween; it never ends on its own, so it is stopped with Finish in
			// the delayed callback.
			TweenBase tween = Tween.Color(this.RemainingTime, Color.green, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
			OSAssistantUIController.Generate("Time is running", "I've highlighted the remaining time to join courtroom. Time runs when you chat with someone, or do something. Just watch it closely. You want to be prepared well before the trial starts.");
			Wait(15f, delegate()
			{
				tween.Finish();
				this.tController.Step28();
			});
		}
	}

	private void OnDisable()
	{
		this.videoPlayer.SetActive(false);
	}

	public TutorialController tController;

	public CurrentCaseController currCaseController;

	public CaseObjectUIController caseObjectUIController;

	public ContactsUIController contactsUIController;

	public TMP_Text RemainingTime;

	public GameObject videoPlayer;
}
