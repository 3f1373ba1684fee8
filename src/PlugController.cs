/*
 * Reacts to a case USB entering and leaving the plug's 2D trigger by driving the tablet, phone and
 * tutorial UI. The static isPlugged flag is set at the start of every enter and exit. Each
 * deferred callback (animation-end listeners and Wait delays) reads it again, because the USB may
 * be pulled or plugged back before the callback runs. While a loading screen is active, enter
 * handling waits for the phone loading animation to end, and exit skips its UI handling. At
 * tutorial step 111 both handlers also read and write case progress in the app config file, using
 * RevealUSB to fade case USB images.
 */
using ELVAVAN;
using EconomyAndRetributionPallet.Dialog;
using EconomyAndRetributionPallet.XMLASSETS;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;

public class PlugController : MonoBehaviourWait
{
    /// <summary>
    /// Indexed by case number: CaseUSBs[k] is expected to be the USB whose collider is named "case"
    /// + k, since the step-111 exit logic uses the same number for both the name and the index.
    /// </summary>
    public GameObject[] CaseUSBs;
    public CurrentCaseController currentCaseController, nextCaseController;
    public MailController mController;
    public CallPanelUIController callPanelUIController;
    public NavUIController navUIController;
    public SpriteSwapUIHelper spriteHelper;
    public TabletUIController tabletUIController;
    public TutorialController tController;
    public GameObject usbHighlighter, usbHighlighterBackwards;
    public GameObject loadingPC, loadingPhone;

    /// <summary>
    /// Static, so every PlugController and any other reader share one plugged state.
    /// </summary>
    public static bool isPlugged = false;

    private bool isContactsClosing = false;



    /// <summary>
    /// Applies the plugged-in UI: it activates the sprite, hands the USB's transform to the tablet,
    /// hides the plug-in highlighter and plays a stinger. From tutorial step 46 on it also brings
    /// up the phone contacts, either after the Nectar screen's close animation ends or after a 0.6
    /// delay through Wait.
    /// </summary>
    private void TriggerEnterFunc(Collider2D collision)
    {
        spriteHelper.Activate();
        tabletUIController.USBPlugged(collision.transform);
        if (usbHighlighter.activeSelf)
        {
            usbHighlighter.SetActive(false);
        }
        StingerController.PlayRandomStinger();
        if (tController.CurrentTutorialStep >= 46)
        {
            if (PhoneUIController.self.Nectar.activeSelf)
            {
                PhoneUIController.ClosePhoneUI(PhoneUIScreens.Nectar);
                // Runs when the Nectar close animation ends and first clears every listener on
                // that event so it does not fire again. It then opens contacts if the USB is still
                // plugged, or reopens Nectar with the plug-in prompt if the USB was removed in the
                // meantime.
                PhoneUIController.self.Nectar.GetComponent<AnimController>().OnAnimEnd.AddListener(() =>
                {
                    if (isPlugged)
                    {
                        PhoneUIController.OpenContacts();
                        PhoneUIController.self.Nectar.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                    }
                    else
                    {
                        PhoneUIController.self.Nectar.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                        PhoneUIController.self.Nectar.SetActive(true);
                        PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("You must plug your case usb to continue."));
                    }
                });
            }
            else
            {
                // There is no closing animation to wait on here, but the delayed action still
                // checks isPlugged, so a quick unplug keeps contacts from opening.
                Wait(0.6f, () =>
                {
                    if (isPlugged)
                    {
                        if (!PhoneUIController.self.Contacts.activeSelf)
                        {
                            PhoneUIController.OpenContacts();
                        }
                        PhoneUIController.ContactsInteractable(true);
                    }
                });
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("USB TAKILDI");

        // Set before the loading check so the deferred OnEnd below sees the plugged state.
        isPlugged = true;
        if (!loadingPC.activeSelf && !loadingPhone.activeSelf)
        {
            TriggerEnterFunc(collision);
        }
        else
        {
            // Clearing existing listeners first keeps a single pending OnEnd, so repeated plugs
            // during loading run TriggerEnterFunc at most once per animation end.
            loadingPhone.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
            loadingPhone.GetComponent<AnimController>().OnAnimEnd.AddListener(OnEnd);

            void OnEnd()
            {
                // The USB may have been pulled while the loading animation played, in which case
                // the enter UI is not applied.
                if (isPlugged)
                {
                    TriggerEnterFunc(collision);
                }

                loadingPhone.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
            }
        }

        if (tController.CurrentTutorialStep == 111)
        {
            int finishedCaseCount = -1;

            // If FinishedCase is missing or cannot be parsed, TryParse sets 0, so the expected
            // name becomes "case0".
            int.TryParse(TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", ":"), out finishedCaseCount);

            // Plugging in the USB of the last finished case advances progress. With FinishedCase
            // 3, a collider named "case3" writes StartedCase 4 and moves both the in-memory and
            // the saved tutorial step to 112.
            if (collision.name == "case" + finishedCaseCount.ToString())
            {
                nextCaseController.currentCaseEntity = null;
                TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "StartedCase", (finishedCaseCount + 1).ToString(), ":");
                tController.CurrentTutorialStep = 112;
                TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "CurrentTutorialStep", "112", ":");
            }
        }
    }

    /// <summary>
    /// Unity calls this when the USB leaves the trigger. Unless a loading screen is up, it reverts
    /// the plugged-in UI and, from step 46 on, ends any active call and closes or blocks the phone
    /// contacts behind a Nectar message.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        isPlugged = false;
        if (!loadingPC.activeSelf && !loadingPhone.activeSelf)
        {
            spriteHelper.Deactivate();
            tabletUIController.USBNotPlugged();
            if (tController.CurrentTutorialStep <= 2)
            {
                usbHighlighter.SetActive(true);
            }
            if (tController.CurrentTutorialStep >= 46)
            {
                // A visible leave button means a call is in progress, and invoking its click ends
                // the call the same way the player would.
                if (callPanelUIController.leaveButton.gameObject.activeSelf)
                {
                    callPanelUIController.leaveButton.onClick.Invoke();
                }
                // Captured before SetCurrentScreen so the message choice below uses the screen
                // that was open when the USB was pulled.
                var activeScr = navUIController.activeScreen;
                if (navUIController.activeScreen != ActiveScreenType.Profile && navUIController.activeScreen != ActiveScreenType.Mail)
                {
                    // Profile and Mail stay open after unplugging; every other screen returns to
                    // screen 0.
                    navUIController.SetCurrentScreen(0);
                }
                // The two branches differ only in the Nectar message: unplugging during a call
                // gets the shutdown explanation, and any other screen gets the plug-in prompt.
                if (activeScr == ActiveScreenType.Call)
                {
                    PhoneUIController.ContactsInteractable(false);
                    if (PhoneUIController.self.Contacts.activeSelf)
                    {
                        PhoneUIController.ClosePhoneUI(PhoneUIScreens.Contacts);
                        isContactsClosing = true;
                        // If the USB is plugged back in before the close animation ends, contacts
                        // reopen instead of Nectar being shown.
                        PhoneUIController.self.Contacts.GetComponent<AnimController>().OnAnimEnd.AddListener(() =>
                        {
                            isContactsClosing = false;
                            if (!isPlugged)
                            {
                                PhoneUIController.self.Nectar.SetActive(true);
                                PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Sorry, I had to shut down immediately since all calls must be monitored or recorded for legal documentation and quality assurance purposes."));
                                PhoneUIController.self.Contacts.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                            }
                            else
                            {
                                PhoneUIController.self.Contacts.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                                PhoneUIController.OpenContacts();
                            }
                        });
                    }
                    else if (!PhoneUIController.self.Nectar.activeSelf)
                    {
                        // Clearing Nectar's listeners drops any pending close callback, such as
                        // the one TriggerEnterFunc adds, before Nectar is shown again.
                        PhoneUIController.self.Nectar.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                        PhoneUIController.self.Nectar.SetActive(true);
                        PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("Sorry, I had to shut down immediately since all calls must be monitored or recorded for legal documentation and quality assurance purposes."));
                    }
                }
                else
                {
                    PhoneUIController.ContactsInteractable(false);
                    if (PhoneUIController.self.Contacts.activeSelf)
                    {
                        PhoneUIController.ClosePhoneUI(PhoneUIScreens.Contacts);
                        isContactsClosing = true;
                        PhoneUIController.self.Contacts.GetComponent<AnimController>().OnAnimEnd.AddListener(() =>
                        {
                            isContactsClosing = false;
                            if (!isPlugged)
                            {
                                PhoneUIController.self.Nectar.SetActive(true);
                                PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("You must plug your case usb to continue."));
                                PhoneUIController.self.Contacts.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                            }
                            else
                            {
                                PhoneUIController.self.Contacts.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                                PhoneUIController.OpenContacts();
                            }
                        });
                    }
                    else if (!PhoneUIController.self.Nectar.activeSelf)
                    {
                        PhoneUIController.self.Nectar.GetComponent<AnimController>().OnAnimEnd.RemoveAllListeners();
                        PhoneUIController.self.Nectar.SetActive(true);
                        PhoneUIController.NectarPhoneSpeak(TranslationController.instance.GetTranslated("You must plug your case usb to continue."));
                    }
                }
            }
        }

        if (tController.CurrentTutorialStep == 111)
        {
            int finishedCaseCount = -1;

            int.TryParse(TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", ":"), out finishedCaseCount);

            // Pulling out the previous case's USB (the name number FinishedCase - 1) retires it:
            // after 0.15 it can no longer be dragged, it fades out through RevealUSB, and the
            // highlighters switch to the forward prompt. Example: FinishedCase 3 matches "case2"
            // and acts on CaseUSBs[2].
            if (collision.name == "case" + (finishedCaseCount - 1).ToString())
            {
                Wait(0.15f, () =>
                {
                    CaseUSBs[finishedCaseCount - 1].GetComponent<DraggableHelper>().enabled = false;
                });
                RevealUSB(finishedCaseCount - 1, false);
                usbHighlighterBackwards.SetActive(false);
                usbHighlighter.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Activates the USB object and tweens its Image alpha from 0 to 1 when isRevealed, or from 1
    /// to 0 otherwise, over 2 with no delay and linear easing. The start callback runs startAction
    /// and, on reveal, plays a stinger. The completion callback deactivates a hidden USB and then
    /// runs endAction.
    /// </summary>
    public void RevealUSB(int usbIndex, bool isRevealed, UnityAction startAction = null, UnityAction endAction = null)
    {
        CaseUSBs[usbIndex].gameObject.SetActive(true);
        Tween.Color(CaseUSBs[usbIndex].GetComponent<UnityEngine.UI.Image>(), new Color(1, 1, 1, isRevealed ? 0 : 1), new Color(1, 1, 1, isRevealed ? 1 : 0), 2, 0, Tween.EaseLinear, Tween.LoopType.None, () =>
        {
            if (startAction != null)
            {
                startAction();
            }

            if (isRevealed)
            {
                StingerController.PlayRandomStinger();
            }
        }, () =>
        {
            if (!isRevealed)
            {
                // Deactivation waits for the tween to complete, so the USB stays visible while it
                // fades.
                CaseUSBs[usbIndex].gameObject.SetActive(false);
            }

            if (endAction != null)
            {
                endAction();
            }
        }, true);
    }


}
