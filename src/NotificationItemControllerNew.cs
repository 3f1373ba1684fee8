/*
 * Animates one notification: it slides left by its own width, waits CountDownTime, slides back
 * right, and can shift up by its own height when the queue moves. Each move is a one-second tween
 * that sets an isMoving flag, which a one-second Wait clears; a move requested while another runs
 * is deferred through the UnityEvents and starts from the position the earlier move ended at. When
 * the notification has slid out, RightMoveComplete runs tutorial steps tied to its title, clears
 * the highlight and resets CurrentPosition to -1.
 */
using ELVAVAN;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NotificationItemControllerNew : MonoBehaviourWait
{
    public NavPanelUIController navPanelUIController;
    public CallPageUIController callPageUIController;

    public Canvas parentCanvas, rawCanvas;

    public Image iconImage;
    public TMP_Text titleText, descriptionText;
    public Image highlighter2;

    public Button closeButton;

    public NotificationManagerNew nManager;

    /// <summary>
    /// Slot in the notification queue: -1 after Start and after sliding out, decremented by each
    /// upward move.
    /// </summary>
    public int CurrentPosition = 0;

    public bool isMovingLeft = false;
    public bool isMovingRight = false;
    public bool isMovingUp = false;

    /// <summary>
    /// Seconds the notification stays after sliding left before Update sends it right.
    /// </summary>
    public float CountDownTime = 0f;

    float countDownCurrent;
    bool countDownStart = false;

    private void Start()
    {
        CurrentPosition = -1;
    }

    public void AssignValues(ENotificationIcon icon, string Title, string Message)
    {
        string finalTitleText = Title;
        // A Default-icon title may carry its own image: the path is the text between the first two
        // single quotes and the shown title is the text after the first ']'; e.g.
        // "[image:'icons/a.png']Hi" loads icons/a.png from StreamingAssets and shows "Hi".
        if(icon == ENotificationIcon.Default)
        {
            if (Title.Contains("[image:"))
            {

                string path = Title.Split('\'')[1];
                finalTitleText = Title.Split(']')[1];


                Debug.Log("Bulamadığı path:" + Path.Combine(Application.streamingAssetsPath, path));

                iconImage.sprite = Image2SpriteHelper.LoadNewSprite(Path.Combine(Application.streamingAssetsPath, path), 100);
            }
            else
            {
                iconImage.sprite = nManager.notificationIcons[0];
            }
        }
        else if (icon == ENotificationIcon.Perception) 
        {
            iconImage.sprite = nManager.notificationIcons[1];
        }
        else if(icon == ENotificationIcon.Charisma)
        {
            iconImage.sprite = nManager.notificationIcons[2];
        }
        else if( icon == ENotificationIcon.Intelligence)
        {
            iconImage.sprite = nManager.notificationIcons[3];
        }
        else if( icon == ENotificationIcon.Vigor )
        {
            iconImage.sprite = nManager.notificationIcons[4];
        }
        else if( icon == ENotificationIcon.Argument )
        {
            iconImage.sprite = nManager.notificationIcons[5];
        }
        else if( icon == ENotificationIcon.Evidence )
        {
            iconImage.sprite = nManager.notificationIcons[6];
        }
        else if(icon == ENotificationIcon.NewCase)
        {
            iconImage.sprite = nManager.notificationIcons[7];
        }
        titleText.text = finalTitleText;
        descriptionText.text = Message;

    }

    TweenBase highlightTween;
    /// <summary>
    /// Shows highlighter2 and pulses its alpha to 0.5 and back every quarter second until the
    /// stored tween is finished, which RightMoveComplete does.
    /// </summary>
    public void Highlight()
    {
        highlighter2.gameObject.SetActive(true);
        highlightTween = Tween.Color(highlighter2, new Color(highlighter2.color.r, highlighter2.color.g, highlighter2.color.b, 0.5f),
            0.25f, 0f,Tween.EaseLinear, Tween.LoopType.PingPong);
    }
    public void MoveLeft()
    {
        isMovingLeft = true;
        //Define target position
        //Open on x axis first
        Tween.LocalPosition(transform, transform.localPosition - new Vector3(RectTransformUtility.PixelAdjustRect(GetComponent<RectTransform>(),parentCanvas).width, 0, 0), 1f, 0, Tween.EaseInStrong, completeCallback: () =>
        {
            LeftMoveComplete();
        });


        // Matches the one-second tween, so isMovingLeft clears about when the slide ends.
        Wait(1f, () =>
        {
            isMovingLeft = false;
        });
    }

    public void MoveRight()
    {
        isMovingRight = true;
        //Define target position
        //Open on x axis first
        Tween.LocalPosition(transform, transform.localPosition + new Vector3(RectTransformUtility.PixelAdjustRect(GetComponent<RectTransform>(), parentCanvas).width, 0, 0), 1f, 0, Tween.EaseInStrong,completeCallback: () =>
        {
            RightMoveComplete();
        });

        Wait(1f, () =>
        {
            isMovingRight = false;
        });
    }

    /// <summary>
    /// If an upward move is running, the slide waits for OnMoveUpComplete so it starts from the
    /// raised position; the listener then removes every listener from that event, itself and any
    /// others included.
    /// </summary>
    public void MoveRight(Vector3 localPosition)
    {
        if (isMovingUp)
        {
            OnMoveUpComplete.AddListener(() =>
            {
                isMovingRight = true;
                //Define target position
                //Open on x axis first
                Tween.LocalPosition(transform, transform.localPosition + new Vector3(RectTransformUtility.PixelAdjustRect(GetComponent<RectTransform>(), parentCanvas).width, 0, 0), 1f, 0, Tween.EaseInStrong, completeCallback: () =>
                {
                    RightMoveComplete();
                });

                Wait(1f, () =>
                {
                    isMovingRight = false;
                });
                OnMoveUpComplete.RemoveAllListeners();
            });
        }
        else
        {
            isMovingRight = true;
            //Define target position
            //Open on x axis first
            Tween.LocalPosition(transform, transform.localPosition + new Vector3(RectTransformUtility.PixelAdjustRect(GetComponent<RectTransform>(), parentCanvas).width, 0, 0), 1f, 0, Tween.EaseInStrong, Tween.LoopType.None, null, () =>
            {
                RightMoveComplete();
            }, true);

            Wait(1f, () =>
            {
                isMovingRight = false;
            });
            // Also drops any slide still queued on OnMoveUpComplete.
            OnMoveUpComplete.RemoveAllListeners();
        }
    }



    /// <summary>
    /// Moves up by the item's height. It is queued behind a running left slide via
    /// OnLeftMoveComplete; while sliding right nothing happens and CurrentPosition is left
    /// unchanged; otherwise it starts at once.
    /// </summary>
    public void MoveUp()
    {
        if (isMovingLeft)
        {
            OnLeftMoveComplete.AddListener(() =>
            {
                // Decremented when the deferred move actually starts, not when it was requested.
                CurrentPosition--;

                isMovingUp = true;
                Tween.LocalPosition(transform, transform.localPosition + new Vector3(0, GetComponent<RectTransform>().sizeDelta.y, 0), 1f, 0, Tween.EaseInStrong, Tween.LoopType.None, null, () =>
                {
                    MoveUpComplete();
                }, true);

                Wait(1f, () =>
                {
                    isMovingUp = false;
                });

                OnLeftMoveComplete.RemoveAllListeners();

            });
        }
        else if (isMovingRight)
        {

        }
        else
        {
            CurrentPosition--;

            isMovingUp = true;
            Tween.LocalPosition(transform, transform.localPosition + new Vector3(0, GetComponent<RectTransform>().sizeDelta.y, 0), 1f, 0, Tween.EaseInStrong, Tween.LoopType.None, null, () =>
            {
                MoveUpComplete();
            }, true);

            Wait(1f, () =>
            {
                isMovingUp = false;
            });

            // Clears any move still queued on the left-slide event.
            OnLeftMoveComplete.RemoveAllListeners();
        }
    }


    public UnityEvent OnLeftMoveComplete, OnMoveUpComplete, OnRightMoveComplete;


    /// <summary>
    /// Starts the countdown Update uses to send the item right, then releases moves queued behind
    /// the left slide.
    /// </summary>
    public void LeftMoveComplete()
    {
        countDownCurrent = CountDownTime;
        countDownStart = true;


        OnLeftMoveComplete.Invoke();
    }


    public void MoveUpComplete()
    {


        OnMoveUpComplete.Invoke();
    }

    public void RightMoveComplete()
    {
        TutorialController controller = nManager.tController;
        // Tutorial hooks keyed on step and title text; at most one branch runs, and the cleanup
        // after them always runs.
        if(controller.CurrentTutorialStep == 13 && titleText.text.Contains("ontact Lever"))
        {
            // Step 13 enables the first navigation note and blinks its text green in a loop,
            // storing the tween on navPanelUIController so step 22 can restart it.
            OSAssistantUIController.Generate("Use Navigation", "I always log key dialog in the navigation panel so you can go back and ask other relevant questions on the topic." +
                "Lets click the highlighted text from the navigation panel.");


            navPanelUIController.contentTransform.GetChild(0).GetComponent<Button>().interactable = true;

            var text = navPanelUIController.contentTransform.GetChild(0).GetComponent<TMP_Text>();

      
            navPanelUIController.BlinkTween = Tween.Color(text, Color.green, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong,completeCallback: () =>
            {
                navPanelUIController.OnBlinkEnd();
            });
        }
        else if (controller.CurrentTutorialStep == 16 && titleText.text.Contains("Improved"))
        {

            highlightTween.Finish();


            controller.Step17();

        }
        else if(controller.CurrentTutorialStep == 20 && titleText.text.Contains("Argument"))
        {
            highlightTween.Finish();
            controller.Step21();
        }
        else if(controller.CurrentTutorialStep == 22)
        {
            navPanelUIController.contentTransform.GetChild(0).GetComponent<Button>().interactable = true;
            if (navPanelUIController.BlinkTween != null)
            {
                navPanelUIController.BlinkTween.Start();
            }
            else
            {
                var text = navPanelUIController.contentTransform.GetChild(0).GetComponent<TMP_Text>();


                navPanelUIController.BlinkTween = Tween.Color(text, Color.green, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, completeCallback: () =>
                {
                    navPanelUIController.OnBlinkEnd();
                });
            }


            OSAssistantUIController.Generate("Use Navigation", "Lets go back to events of the incident day. We can ask our client for witnesses.");
        }
        else if(controller.CurrentTutorialStep == 26)
        {
            // Step 26 blinks the first answer option's text green; this tween is not stored.
            Tween.Color(callPageUIController.AnswerParent.GetChild(0).GetComponent<TMP_Text>(), Color.green, 0.25f, 0f, Tween.EaseLinear, Tween.LoopType.PingPong);

            OSAssistantUIController.Generate("End Call", "You discovered everything there is to learn from client. End the conversation and let me show you other tasks you can do via AttorneyOS.");
        }
        else if(controller.CurrentTutorialStep == 41)
        {
            controller.Step42();
        }


        // Runs for every notification, whatever the branches above did; a looping highlight is
        // finished before its image is hidden.
        if (highlightTween != null)
        {
            highlightTween.Finish();
        }
        highlighter2.gameObject.SetActive(false);
        OnRightMoveComplete.Invoke();
        CurrentPosition = -1;
    }

    private void Update()
    {
        if (countDownStart)
        {
            // Uses scaled time, so the countdown pauses while time scale is zero.
            countDownCurrent -= Time.deltaTime;

            if(countDownCurrent <= 0)
            {
                // Fires once, since the flag is cleared in the same frame; CurrentPosition picks
                // which entry of nManager.startPositions is passed to MoveRight.
                MoveRight(nManager.startPositions[CurrentPosition]);
                countDownStart = false;
            }
        }
    }
}
