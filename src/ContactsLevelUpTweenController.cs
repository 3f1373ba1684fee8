/*
 * Animates the contacts level-up overlay. It fades a black backdrop in and out and fills four
 * option buttons with translated contact categories and counts from a CharacterSheet loaded
 * locally. It previews a +1 on the picked category, highlights the picked button, and reveals the
 * chosen contact, with a fade-in the first time and a swap after that.
 */
using Pixelplacement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ContactsLevelUpTweenController : MonoBehaviourWait
{    
    /// <summary>
    /// Filled by ButtonsRevealTween, and ButtonSelectedTween reads its counts, so the reveal has to
    /// run first for the labels to show loaded values.
    /// </summary>
    private CharacterSheet cSheet = new CharacterSheet();

    public ContactsLevelUpUIController contactsLevelUpUIController;
    /// <summary>
    /// False until the first reveal. After that, each reveal swaps the contact in place instead of
    /// fading everything in.
    /// </summary>
    private bool ContactRevealStarted;
    public void InstantiateTween(UnityEngine.Events.UnityAction OnInstantiateFinished)
    {
        // The backdrop alpha goes from 0 to 1 over 0.25 s, and the caller's action runs once it is
        // opaque.
        contactsLevelUpUIController.ContactsLevelUpUIGameObject.SetActive(true);

        Tween.Color(contactsLevelUpUIController.ContactsLevelUpUIGameObject.GetComponent<Image>(), new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), .25f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () => 
        {
            OnInstantiateFinished();
        });
    }

    public void FadeOverlay(UnityEngine.Events.UnityAction OnFadeFinished)
    {
        // Fades back to transparent over 0.45 s but leaves the object active.
        Tween.Color(contactsLevelUpUIController.ContactsLevelUpUIGameObject.GetComponent<Image>(), new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), .45f, 0f, Tween.EaseLinear, Tween.LoopType.None, null, () => 
        {
            OnFadeFinished();
        });
    }

    public void ButtonsRevealTween()
    {
        cSheet.FillFromLocal();

        Button[] Buttons = contactsLevelUpUIController.OptionButtons;
        // Button slots 0 to 3 map to Academic, Bureaucrat, Elite and Underworld, the same indices
        // ButtonSelectedTween uses.
        Buttons[0].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Academic", new string[] { }) + " (" + cSheet.Academics + ")";
        Buttons[1].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Bureaucrat", new string[] { }) + " (" + cSheet.Bureaucrats + ")";
        Buttons[2].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Elite", new string[] { }) + " (" + cSheet.Elites + ")";
        Buttons[3].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Underworld", new string[] { }) + " (" + cSheet.Underworld + ")";

        // Each button starts invisible, at its original colour with alpha 0, and non-interactable,
        // then becomes clickable through Wait with 0.25.
        foreach (Button Button in Buttons)
        {
            Button.interactable = false;
            HoverTween hoverTween = Button.GetComponent<HoverTween>();
            hoverTween.effectedText.color = new Color(hoverTween.original.r, hoverTween.original.g, hoverTween.original.b, 0f);
            hoverTween.effectedImages.color = new Color(hoverTween.original.r, hoverTween.original.g, hoverTween.original.b, 0f);
            hoverTween.ForceUnHover();
            Wait(.25f, () =>
            {
                // A foreach variable is fresh on each pass in current C#, so each delayed callback
                // enables its own button.
                Button.interactable = true;
            });
        }
    }

    public void ButtonSelectedTween(int selectedIndex)
    {
        Button[] Buttons = contactsLevelUpUIController.OptionButtons;
        // Only the chosen category shows +1. cSheet itself is left unchanged, so picking another
        // button moves the preview. For example, Academics 2 with index 0 selected shows "Academic
        // (3)".
        int Academics = selectedIndex == 0 ? cSheet.Academics + 1 : cSheet.Academics;
        int Bureaucrats = selectedIndex == 1 ? cSheet.Bureaucrats + 1 : cSheet.Bureaucrats;
        int Elites = selectedIndex == 2 ? cSheet.Elites + 1 : cSheet.Elites;
        int Underworld = selectedIndex == 3 ? cSheet.Underworld + 1 : cSheet.Underworld;

        Buttons[0].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Academic", new string[] { }) + " (" + Academics + ")";
        Buttons[1].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Bureaucrat", new string[] { }) + " (" + Bureaucrats + ")";
        Buttons[2].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Elite", new string[] { }) + " (" + Elites + ")";
        Buttons[3].GetComponent<HoverTween>().effectedText.text = TranslationController.instance.GetTranslated("Underworld", new string[] { }) + " (" + Underworld + ")";

        for (int i = 0; i < Buttons.Length; i++)
        {
            HoverTween BTween = Buttons[i].GetComponent<HoverTween>();
            if (i != selectedIndex)
            {
                // Unchosen buttons return to the normal highlight colour, drop their hover and
                // become clickable again.
                BTween.hoverColor = contactsLevelUpUIController.hoverHighlighted;
                BTween.ForceUnHover();
                Buttons[i].interactable = true;
            }
            else
            {
                // Reselecting the contact already chosen changes nothing. A new choice locks its
                // button, records the index and holds it in the selected hover colour.
                if (i == selectedIndex && i != contactsLevelUpUIController.selectedContact)
                {
                    Buttons[i].interactable = false;
                    contactsLevelUpUIController.selectedContact = i;
                    BTween.hoverColor = contactsLevelUpUIController.hoverSelected;
                    BTween.ForceHover();
                }
            }
        }
    }

    public void ContactRevealTween(string ContactName, string ContactTitle, Sprite contactImage)
    {
        if (!contactsLevelUpUIController.ContactStoryResult.activeSelf)
        {
            // Makes sure the result panel is visible before any reveal.
            contactsLevelUpUIController.ContactStoryResult.SetActive(true);
        }
        if (!ContactRevealStarted)
        {
            ContactRevealStarted = true;
            contactsLevelUpUIController.ContactImg.sprite = contactImage;
            contactsLevelUpUIController.ContactName.text = ContactName;
            contactsLevelUpUIController.ContactTitle.text = ContactTitle;
            // The backdrop image, portrait, name and title fade in together over 0.5 s.
            Tween.Color(contactsLevelUpUIController.RevealingContactImage, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), .5f, 0f,
                                            Tween.EaseLinear, Tween.LoopType.None, null, null);
            Tween.Color(contactsLevelUpUIController.ContactImg, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), .5f, 0f, Tween.EaseLinear, 
                                            Tween.LoopType.None, null, null);
            Tween.Color(contactsLevelUpUIController.ContactName, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), .5f, 0f, Tween.EaseLinear, 
                                            Tween.LoopType.None, null, null);
            Tween.Color(contactsLevelUpUIController.ContactTitle, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), .5f, 0f, Tween.EaseLinear, 
                                            Tween.LoopType.None, null, null);
        }
        else
        {
            // Each shuffler is switched off while its text is replaced and on again afterwards, so
            // it is enabled anew with the new text.
            contactsLevelUpUIController.ContactName.GetComponent<TextShuffler>().enabled = false;
            contactsLevelUpUIController.ContactName.text = ContactName;
            contactsLevelUpUIController.ContactName.GetComponent<TextShuffler>().enabled = true;

            contactsLevelUpUIController.ContactTitle.GetComponent<TextShuffler>().enabled = false;
            contactsLevelUpUIController.ContactTitle.text = ContactTitle;
            contactsLevelUpUIController.ContactTitle.GetComponent<TextShuffler>().enabled = true;
            // The portrait fades out over 0.25 s from its current colour. The sprite swaps while
            // it is invisible, then it fades back in over 0.5 s.
            Tween.Color(contactsLevelUpUIController.ContactImg, new Color(1f, 1f, 1f, 0f), 0.25f, 0f,
                                Tween.EaseLinear, Tween.LoopType.None, null, () =>
                                {
                                    contactsLevelUpUIController.ContactImg.sprite = contactImage;
                                    Tween.Color(contactsLevelUpUIController.ContactImg, new Color(1f, 1f, 1f, 1f), 0.5f, 0f, Tween.EaseLinear, 
                                                                        Tween.LoopType.None, null, null);
                                });
        }
    }
}
