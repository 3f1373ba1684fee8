/*
 * Lists the current case's key dialogues as buttons in the call page's navigation pane. Start
 * picks the button prefab for the screen's aspect ratio and rebuilds the list from the case's
 * saved key-dialogue file. Clicking an item disables every item, posts a short exchange in the
 * chat and replays that dialogue after timed waits, then enables the items again. Tutorial steps
 * can force items off, both when they are created and whenever enabling is requested.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ELVAVAN;
using Pixelplacement;
using Pixelplacement.TweenSystem;

public class NavPanelUIController : MonoBehaviourWait
{
	public MainController mainController;
	public CurrentCaseController currentCaseController;
	public TMP_Text navigationTitleText;
	public Transform contentTransform;
	public GameObject prefab1610;
	public GameObject prefab169;
	public CallPageUIController callPageUIController;
	public TweenBase BlinkTween;

	private GameObject navigationPaneTextButtonPrefab;


	public void Start()
	{
		// The prefab has to be chosen before AddNavItem runs, because AddNavItem instantiates it.
		ChoosePrefab();

		if (IOHelper.FileExists(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-key_dialogues.txt", false, false))
		{
			foreach (Transform child in contentTransform)
			{
				Destroy(child.gameObject);
			}

			// Each line read from the file is looked up by uniqueName among the case's
			// KeyDialogues.
			foreach (string s in TXTReader.GetAllLinesValueRemoved(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-key_dialogues.txt", ":"))
			{
				DialogueItemEntity d = (currentCaseController.currentCaseEntity.KeyDialogues.Find(x => x.uniqueName == s));
				AddNavItem(d);
			}
		}
	}

	public void OnBlinkEnd()
	{
		// Resets the first nav item's label to white, so at least one item must exist.
		contentTransform.GetChild(0).gameObject.GetComponentsInChildren<TMP_Text>()[0].color = Color.white;
	}

	public void NavItemsEnabled(bool isEnabled)
	{
		TutorialController tController = mainController.TutorialController.GetComponent<TutorialController>();
		// During the listed tutorial steps, every item is disabled whatever isEnabled asks for.
		if (tController.CurrentTutorialStep == 13
		|| tController.CurrentTutorialStep == 14
		|| tController.CurrentTutorialStep == 14
		|| tController.CurrentTutorialStep == 17
		|| tController.CurrentTutorialStep == 20
		|| tController.CurrentTutorialStep == 21
		|| tController.CurrentTutorialStep == 22
		|| tController.CurrentTutorialStep == 1401
		|| tController.CurrentTutorialStep == 23
		|| tController.CurrentTutorialStep == 24
		|| tController.CurrentTutorialStep == 25
		|| tController.CurrentTutorialStep == 2301)
		{
			foreach (Transform child in contentTransform)
			{
				child.GetComponent<Button>().interactable = false;
			}
		}
		else
		{
			foreach (Transform child in contentTransform)
			{
				child.GetComponent<Button>().interactable = isEnabled;
				Debug.Log(child.name + " nav item enabled:" + isEnabled);
			}
		}
	}


	public void AddNavItem(DialogueItemEntity d)
	{
		TutorialController tController = mainController.TutorialController.GetComponent<TutorialController>();
		GameObject newObj = Instantiate(navigationPaneTextButtonPrefab, contentTransform);
		newObj.GetComponentsInChildren<TMP_Text>()[0].text = "- " + d.dialogueTitle;
		newObj.GetComponent<Button>().onClick.AddListener(delegate
		{
			// Disabling all items first stops another click from starting a second replay while
			// the waits are pending.
			NavItemsEnabled(false);
			if (tController.CurrentTutorialStep == 12 || tController.CurrentTutorialStep == 13)
			{
				BlinkTween.Finish();
				tController.Step14();
			}
			else if (tController.CurrentTutorialStep == 22)
			{
				tController.Step23();
			}
			UIHelper.DestroyChildsOf(callPageUIController.AnswerParent);
			// The attorney line appears at once. Both waits below count from the click, so the
			// client's "Sure." comes at 2.5 and the replay one unit later at 3.5.
			callPageUIController.GetComponent<ChatUIController>().CreateDialogueItem("..", "Ok. Let's go back to " + d.dialogueTitle, EChatType.AttorneyDialogue);
			UIHelper.ScrollRectToBottom(callPageUIController.ChatHistoryScrollRect);
			Wait(2.5f, () =>
			{
				callPageUIController.GetComponent<ChatUIController>().CreateDialogueItem(d.characterName, "Sure.", EChatType.ClientDialogue);
				UIHelper.ScrollRectToBottom(callPageUIController.ChatHistoryScrollRect);
			});


			Wait(3.5f, () =>
			{
				// Dialogues spoken by the player's character are replayed in the attorney style,
				// and all others in the client style.
				if (d.characterName == "Player Character")
				{
					callPageUIController.CreateDialogue(d, EChatType.AttorneyDialogue);
				}
				else
				{
					callPageUIController.CreateDialogue(d, EChatType.ClientDialogue);
				}
				UIHelper.ScrollRectToBottom(callPageUIController.ChatHistoryScrollRect);
				NavItemsEnabled(true);
			});

		});
		newObj.GetComponent<TextSizer>().Refresh();

		// Items created during these tutorial steps start disabled.
		if (tController.CurrentTutorialStep == 8 || tController.CurrentTutorialStep == 16 || tController.CurrentTutorialStep == 1401 || tController.CurrentTutorialStep == 2301)
		{
			newObj.GetComponent<Button>().interactable = false;
		}
	}

	private void ChoosePrefab()
	{
		// Any ratio other than 16:10 uses the 16:9 prefab.
		if (ScreenHelper.CurrentAspectRatio() == EAspectRatio._16_10)
		{
			navigationPaneTextButtonPrefab = prefab1610;
		}
		else // 16:9 is default
		{
			navigationPaneTextButtonPrefab = prefab169;
		}
	}
}
