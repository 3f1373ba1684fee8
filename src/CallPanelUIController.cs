/*
 * Drives the phone's call panel for outgoing calls and incoming calls, including judge calls.
 * Instantiate starts an outgoing call: Update runs a random calling phase and then a random
 * connecting phase, showing animated dots, and then calls OpenCall. IncomingCall sets the
 * connecting timer so high that Update will not open the call for a very long time, so an incoming
 * call waits for OpenCall to be invoked directly. OpenCall starts the mm:ss timer coroutine. After
 * a short delay it either opens the call page or, for a judge call, resets the courtroom UI.
 * EndCall and RedHangUp stop the timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ELVAVAN;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CallPanelUIController : MonoBehaviourWait
{
	/// <summary>
	/// Records the decline button's starting position so IncomingCall can put it back after
	/// OpenCall has run its TweenGoTo. The same click handler declines a normal call but refuses to
	/// decline a judge call.
	/// </summary>
	private void Start()
	{
		this.leaveIncomingOriginalPos = this.leaveIncomingButton.transform.position;
		this.leaveIncomingButton.onClick.AddListener(delegate()
		{
			// A normal incoming call is declined the same way RedHangUp hangs up, but through the
			// static contacts opener.
			if (!this.isJudgeCall)
			{
				PhoneUIController.OpenContacts();
				this.callPageUIController.EndCall();
				this.EndCall();
				return;
			}
			// A judge call can't be declined; Nectar says so instead, and the panel stays open.
			if (TabletUIController.self.TabletNectar.activeSelf)
			{
				TypeWriterClassic tClass = TabletUIController.self.NectarSpeechText.GetComponent<TypeWriterClassic>();
				// If the tablet typewriter is still writing, the line is queued until it finishes.
				// RemoveAllListeners makes the queued line fire only once.
				if (!tClass.writingFinished)
				{
					tClass.OnWritingFinished.AddListener(delegate()
					{
						tClass.OnWritingFinished.RemoveAllListeners();
						TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You should have friends in high places or a fat bank account to decline this call.", Array.Empty<string>()), 4f, Array.Empty<string>());
					});
					return;
				}
				TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You should have friends in high places or a fat bank account to decline this call.", Array.Empty<string>()), 4f, Array.Empty<string>());
				return;
			}
			else
			{
				TabletUIController.NectarTabletSpeak(TranslationController.instance.GetTranslated("You should have friends in high places or a fat bank account to decline this call.", Array.Empty<string>()), 4f, Array.Empty<string>());
			}
		});
	}

	/// <summary>
	/// Does nothing while the call page is locked, so a locked call can't be hung up from here.
	/// </summary>
	public void RedHangUp()
	{
		if (!this.callPageUIController.locked)
		{
			this.phoneUIController.OpenContactsNonStatic();
			this.callPageUIController.EndCall();
			this.EndCall();
		}
	}

	/// <summary>
	/// Sets up an incoming call. Leaving connectingStarted true with a 99999 s timer keeps the dot
	/// or label cycle running in Update.
	/// </summary>
	public void IncomingCall(Sprite avatarSprite, string characterName, bool isJudge)
	{
		this.leaveIncomingButton.transform.position = this.leaveIncomingOriginalPos;
		Debug.Log("Incoming call çalıştı");
		// Opened here and not in Instantiate, so only incoming calls close the skip menu.
		this.navUIController.CloseSkipMenuIfActive();
		this.isIncoming = true;
		this.isJudgeCall = isJudge;
		// All six goodwill colour slots get the same colour.
		this.goodwillMaterial.SetColor("_ColorLeft", this.gwMatColor);
		this.goodwillMaterial.SetColor("_ColorLeftMid", this.gwMatColor);
		this.goodwillMaterial.SetColor("_ColorLeftMid2", this.gwMatColor);
		this.goodwillMaterial.SetColor("_ColorRightMid", this.gwMatColor);
		this.goodwillMaterial.SetColor("_ColorRightMid2", this.gwMatColor);
		this.goodwillMaterial.SetColor("_ColorRight", this.gwMatColor);
		// Judge calls freeze draggables and play this object's ringing AudioSource.
		if (isJudge)
		{
			DraggableHelper.draggablesFrozen = true;
			base.GetComponent<AudioSource>().enabled = true;
			base.GetComponent<AudioSource>().Play();
		}
		this.statusText.fontSize = (isJudge ? 23 : 27);
		this.leaveButton.gameObject.SetActive(false);
		this.leaveIncomingButton.gameObject.SetActive(true);
		this.openIncomingButton.gameObject.SetActive(true);
		this.avatar.sprite = avatarSprite;
		this.characterName.text = characterName;
		this.state = CallPanelState.OPEN;
		this.passedTime = 0f;
		this.connectingAnimTime = 99999f;
		this.connectingStarted = true;
		this.callPanel.SetActive(true);
	}

	/// <summary>
	/// Starts an outgoing call; CallingAnim begins the calling, then connecting, then OpenCall
	/// sequence in Update.
	/// </summary>
	public void Instantiate(Sprite avatarSprite, string characterName)
	{
		this.leaveButton.gameObject.SetActive(true);
		this.leaveIncomingButton.gameObject.SetActive(false);
		this.openIncomingButton.gameObject.SetActive(false);
		this.isJudgeCall = false;
		this.isIncoming = false;
		this.avatar.sprite = avatarSprite;
		this.characterName.text = characterName;
		this.state = CallPanelState.OPEN;
		this.passedTime = 0f;
		this.callPanel.SetActive(true);
		this.CallingAnim();
	}

	/// <summary>
	/// Clearing startDisplayTime makes the UpdateTime loop exit and stops passedTime growing.
	/// </summary>
	public void EndCall()
	{
		this.state = CallPanelState.CLOSED;
		this.startDisplayTime = false;
		base.StopCoroutine(this.UpdateTime());
	}

	private void IncomingAnim()
	{
		this.connectingAnimTime = 99999f;
		this.connectingStarted = true;
	}

	private void CallingAnim()
	{
		// Outgoing calls ring for a random 1–3 s before connecting.
		this.callingAnimTime = UnityEngine.Random.Range(1f, 3f);
		this.statusText.fontSize = 27;
		this.callingStarted = true;
	}

	private void ConnectingAnim()
	{
		// Connecting lasts a further random 1–2 s, so an outgoing call opens after about 2–5 s in
		// total.
		this.connectingAnimTime = UnityEngine.Random.Range(1f, 2f);
		this.connectingStarted = true;
	}

	private void Update()
	{
		// Every 0.5 s the status text advances one step of a three-step cycle. currentDotCount is
		// never reset, so a new call continues the cycle where the last one stopped. For outgoing
		// calls it shows one, two, then three dots; incoming calls show a fixed judge label or
		// nothing.
		if (this.callingStarted || this.connectingStarted)
		{
			this.dotChangeTime -= Time.deltaTime;
			if (this.dotChangeTime < 0f)
			{
				if (this.currentDotCount % 3 == 0)
				{
					if (this.callingStarted)
					{
						this.statusText.text = TranslationController.instance.GetTranslated("calling", Array.Empty<string>()) + ".";
					}
					else if (this.isIncoming)
					{
						if (this.isJudgeCall)
						{
							this.statusText.text = TranslationController.instance.GetTranslated("judge, honorable", Array.Empty<string>());
						}
						else
						{
							this.statusText.text = string.Empty;
						}
					}
					else
					{
						this.statusText.text = TranslationController.instance.GetTranslated("calling", Array.Empty<string>()) + ".";
					}
				}
				else if (this.currentDotCount % 3 == 1)
				{
					if (this.callingStarted)
					{
						this.statusText.text = TranslationController.instance.GetTranslated("calling", Array.Empty<string>()) + "..";
					}
					else if (this.isIncoming)
					{
						if (this.isJudgeCall)
						{
							this.statusText.text = TranslationController.instance.GetTranslated("judge, honorable", Array.Empty<string>());
						}
						else
						{
							this.statusText.text = string.Empty;
						}
					}
					else
					{
						this.statusText.text = TranslationController.instance.GetTranslated("calling", Array.Empty<string>()) + "..";
					}
				}
				else if (this.currentDotCount % 3 == 2)
				{
					if (this.callingStarted)
					{
						this.statusText.text = TranslationController.instance.GetTranslated("calling", Array.Empty<string>()) + "...";
					}
					else if (this.isIncoming)
					{
						if (this.isJudgeCall)
						{
							this.statusText.text = TranslationController.instance.GetTranslated("judge, honorable", Array.Empty<string>());
						}
						else
						{
							this.statusText.text = string.Empty;
						}
					}
					else
					{
						this.statusText.text = TranslationController.instance.GetTranslated("calling", Array.Empty<string>()) + "...";
					}
				}
				this.dotChangeTime = 0.5f;
				this.currentDotCount++;
			}
		}
		// When calling runs out, it hands over to the connecting phase; when connecting runs out,
		// the call opens.
		if (this.callingStarted)
		{
			this.callingAnimTime -= Time.deltaTime;
			if (this.callingAnimTime < 0f)
			{
				this.callingStarted = false;
				this.ConnectingAnim();
			}
		}
		if (this.connectingStarted)
		{
			this.connectingAnimTime -= Time.deltaTime;
			if (this.connectingAnimTime < 0f)
			{
				this.connectingStarted = false;
				this.OpenCall();
			}
		}
		if (this.startDisplayTime)
		{
			this.passedTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Opens the call only if the panel is still visible, so a call ended while connecting isn't
	/// opened.
	/// </summary>
	public void OpenCall()
	{
		Debug.Log("Open call");
		if (this.callPanel.activeSelf)
		{
			this.connectingStarted = false;
			this.statusText.fontSize = 32;
			this.startDisplayTime = true;
			base.StartCoroutine(this.UpdateTime());
			// time is the delay before the courtroom loading animation closes; the final step runs
			// 0.5 s after it. Outgoing and normal incoming calls: 0.5 → 1.0 s. Judge call with
			// loading screen already active: 0 → 0.5 s. Judge call without it: 1 → 1.5 s.
			float time = 0.5f;
			if (this.isIncoming)
			{
				this.openIncomingButton.gameObject.SetActive(false);
				this.leaveIncomingButton.GetComponent<TweenGoTo>().go();
				this.leaveIncomingButton.interactable = false;
				// The decline button re-enables after 1 s only for normal calls; on judge calls it
				// stays disabled.
				Wait(1f, delegate()
				{
					if (!this.isJudgeCall)
					{
						this.leaveIncomingButton.interactable = true;
					}
				});
				if (this.isJudgeCall)
				{
					if (this.courtroomLoadingObject.activeSelf)
					{
						Debug.Log("Aktif");
						time = 0f;
					}
					else
					{
						Debug.Log("Aktif değilken açtık");
						time = 1f;
					}
					Debug.Log("Kapat anim çalıştı");
					Wait(time, delegate()
					{
						this.courtroomLoadingObject.GetComponent<AnimController>().PlayAnim("Close");
					});
				}
			}
			Wait(time + 0.5f, delegate()
			{
				if (!this.isJudgeCall)
				{
					Debug.Log("JUDGE CALL DEĞİL");
					this.callPageUIController.Initialise();
					return;
				}
				this.courtroomController.turnHelper.ResetTHelper();
				this.courtroomController.courtroomUIController.ResetCourtroomUI();
				this.caseResultsPageUIController.ResetResultsUI();
				this.contactsLevelUpUIController.ResetLevelUpUI();
				// Toggling the tween controller and the courtroom object off and on re-runs their
				// OnDisable/OnEnable, so they restart from a clean state.
				this.courtroomController.courtroomUIController.jurorsGraphicRaycaster.gameObject.SetActive(true);
				this.courtroomController.courtroomUIController.cTweenController.enabled = false;
				this.courtroomController.courtroomUIController.cTweenController.enabled = true;
				this.courtroomController.gameObject.SetActive(false);
				this.courtroomController.gameObject.SetActive(true);
			});
		}
	}

	/// <summary>
	/// Refreshes the display once per second while startDisplayTime is true; passedTime itself is
	/// advanced per frame in Update.
	/// </summary>
	private IEnumerator UpdateTime()
	{
		while (this.startDisplayTime)
		{
			this.DisplayTime(this.passedTime);
			yield return new WaitForSeconds(1f);
		}
		yield break;
	}

	private void DisplayTime(float timeToDisplay)
	{
		// Splits seconds into minutes and seconds, e.g. 125.7 → 2 and 5 → "02:05"; minutes are not
		// capped at 59, so 3600 gives "60:00".
		float num = Mathf.FloorToInt(timeToDisplay / 60f);
		float num2 = Mathf.FloorToInt(timeToDisplay % 60f);
		this.statusText.text = string.Format("{0:00}:{1:00}", num, num2);
	}

	public NavUIController navUIController;

	public CourtroomController courtroomController;

	public CallPageUIController callPageUIController;

	public CaseResultPageUIController caseResultsPageUIController;

	public GameObject callPanel;

	public Button leaveButton;

	public GameObject courtroomLoadingObject;

	public Button leaveIncomingButton;

	public Button openIncomingButton;

	public Material goodwillMaterial;

	public Color gwMatColor;

	public PhoneUIController phoneUIController;

	public ContactsLevelUpUIController contactsLevelUpUIController;

	private float callingAnimTime;

	/// <summary>
	/// Set to 99999 for incoming calls so the connecting phase never ends on its own.
	/// </summary>
	private float connectingAnimTime;

	private bool callingStarted;

	private bool connectingStarted;

	private CallPanelState state;

	public Image avatar;

	public Text characterName;

	public Text statusText;

	/// <summary>
	/// Counts dot steps; only its value mod 3 is used.
	/// </summary>
	private int currentDotCount;

	private float dotChangeTime;

	private bool startDisplayTime;

	private float passedTime;

	private bool isIncoming;

	private bool isJudgeCall;

	private Vector3 leaveIncomingOriginalPos;
}
