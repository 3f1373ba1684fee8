/*
 * Builds the profile screen from a freshly loaded CharacterSheet each time Initialise is called.
 * It first clears the portrait and ability containers and the tutorial's list of contact images.
 * It then writes translated attribute labels and rounded attribute values, and spawns one portrait
 * per distinct contact sprite in each of the four contact groups. Next it spawns up to three
 * ability items per attribute depending on its value, and finally writes each contact group label
 * with its count. Portrait images are handed to the TutorialController, so after each call that
 * list holds exactly the portraits this page spawned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProfilePageController : MonoBehaviour
{
    /// <summary>
    /// The level-up controller supplies the contact sprite arrays and names, the tutorial
    /// controller receives the spawned portrait images, and the nav controller is told which screen
    /// is current.
    /// </summary>
    public ContactsLevelUpUIController contactsLevelUPController;
    public TutorialController tController;
    public NavUIController navUIController;

    /// <summary>
    /// Both prefabs are expected to hold a Text as child 0 and an Image as child 1; Initialise
    /// looks them up by index.
    /// </summary>
    public GameObject ContactPortraitPrefab;
    public GameObject AbilityItemPrefab;

    public Text CharacterName;

    /// <summary>
    /// Attribute labels; their text is replaced with a translation looked up from their own
    /// transform.
    /// </summary>
    public Text Intelligence;
    public Text Charisma;
    public Text Perception;
    public Text Endurance;


    /// <summary>
    /// Value texts; each also has a Text as its first child that receives the same number.
    /// </summary>
    public Text IntelVal;
    public Text CharismaVal;
    public Text PerceptionVal;
    public Text EnduranceVal;

    /// <summary>
    /// Containers whose children are destroyed and respawned on every Initialise.
    /// </summary>
    public Transform ContactsParent;
    public Transform AbilitiesParent;

    /// <summary>
    /// Each bar controller supplies, per ability slot, the button sprite and the Text whose
    /// transform is passed to the translation lookup.
    /// </summary>
    public BarSliderController intelligenceBarController;
    public BarSliderController charismaBarController;
    public BarSliderController perceptionBarController;
    public BarSliderController enduranceBarController;

    /// <summary>
    /// Contact group labels, rewritten as the translated name plus the group's count.
    /// </summary>
    public Text Academics;
    public Text Bureaucrats;
    public Text Elites;
    public Text Underworld;

    /// <summary>
    /// Replaced by a new sheet on every Initialise, so no values carry over between calls.
    /// </summary>
    CharacterSheet cSheet;

    /// <summary>
    /// Dereferences TranslationController.instance and the level-up controller's contact arrays, so
    /// both must exist when it runs; calling it again rebuilds the page from scratch rather than
    /// adding to it.
    /// </summary>
    public void Initialise()
    {
        // Clearing first keeps the tutorial's list from holding images of portraits destroyed on
        // the next lines.
        tController.ContactStatImages.Clear();
        // Old portraits and ability items are destroyed so repeated calls don't stack duplicates.
        ELVAVAN.UIHelper.DestroyChildsOf(ContactsParent);
        ELVAVAN.UIHelper.DestroyChildsOf(AbilitiesParent);

        cSheet = new CharacterSheet();

        // Every value shown below comes from this sheet, so it must be filled before any text is
        // written.
        cSheet.FillFromLocal();

        navUIController.SetCurrentScreen(4);

        CharacterName.text = cSheet.CharacterName;
        
        // Each label's displayed text comes from TranslationController, keyed by the label's own
        // transform.
        Intelligence.text = TranslationController.instance.GetTranslated(Intelligence.transform);
        // F0 rounds to a whole number, e.g. 6.6 shows as 7; the same string also goes to the child
        // Text on the next line.
        IntelVal.text = cSheet.Intelligence.ToString("F0");
        IntelVal.transform.GetChild(0).GetComponent<Text>().text = cSheet.Intelligence.ToString("F0");

        Charisma.text = TranslationController.instance.GetTranslated(Charisma.transform);
        CharismaVal.text = cSheet.Charisma.ToString("F0");
        CharismaVal.transform.GetChild(0).GetComponent<Text>().text = cSheet.Charisma.ToString("F0");

        Perception.text = TranslationController.instance.GetTranslated(Perception.transform);
        PerceptionVal.text = cSheet.Perception.ToString("F0");
        PerceptionVal.transform.GetChild(0).GetComponent<Text>().text = cSheet.Perception.ToString("F0");


        Endurance.text = TranslationController.instance.GetTranslated(Endurance.transform);
        // The Endurance row shows the sheet's Vigor value.
        EnduranceVal.text = cSheet.Vigor.ToString("F0");
        EnduranceVal.transform.GetChild(0).GetComponent<Text>().text = cSheet.Vigor.ToString("F0");

        // One list per group records sprites already shown, so a sprite repeated within a group's
        // array yields only one portrait; the lists are separate, so the same sprite may still
        // appear once in each group.
        List<Sprite> AcademicAdded = new List<Sprite>();
        List<Sprite> BureaucratAdded = new List<Sprite>();
        List<Sprite> EliteAdded = new List<Sprite>();
        List<Sprite> UnderworldAdded = new List<Sprite>();

        // The loop runs while i is below the group's count, so a count of 3 reads indices 0 to 2
        // and AcademicContacts must have at least that many entries or indexing throws; a count of
        // 0 or less spawns nothing.
        for (int i = 0; i < cSheet.Academics; i++)
        {
            if (!AcademicAdded.Contains(contactsLevelUPController.AcademicContacts[i]))
            {
                AcademicAdded.Add(contactsLevelUPController.AcademicContacts[i]);

                // Instantiate with a parent appends the portrait as the last child of
                // ContactsParent.
                GameObject spawnedPortrait = Instantiate(ContactPortraitPrefab, ContactsParent);

                // Child 0 of the portrait gets the contact's name, chosen by group key and index;
                // child 1 gets the sprite.
                spawnedPortrait.transform.GetChild(0).GetComponent<Text>().text = contactsLevelUPController.SelectedContactName("academic", i);

                Image spawnedImg = spawnedPortrait.transform.GetChild(1).GetComponent<Image>();

                spawnedImg.sprite = contactsLevelUPController.AcademicContacts[i];

                // Added to the tutorial controller's list, which was cleared at the top of this
                // method.
                tController.ContactStatImages.Add(spawnedImg);
            }
        }

        // Same pattern as the academic loop, with the bureaucrat array and key.
        for (int i = 0; i < cSheet.Bureaucrats; i++)
        {
            if (!BureaucratAdded.Contains(contactsLevelUPController.BureaucratContacts[i]))
            {
                BureaucratAdded.Add(contactsLevelUPController.BureaucratContacts[i]);

                GameObject spawnedPortrait = Instantiate(ContactPortraitPrefab, ContactsParent);

                spawnedPortrait.transform.GetChild(0).GetComponent<Text>().text = contactsLevelUPController.SelectedContactName("bureaucrat", i);

                Image spawnedImg = spawnedPortrait.transform.GetChild(1).GetComponent<Image>();

                spawnedImg.sprite = contactsLevelUPController.BureaucratContacts[i];

                tController.ContactStatImages.Add(spawnedImg);
            }
        }

        // Same pattern for elites.
        for (int i = 0; i < cSheet.Elites; i++)
        {
            if (!EliteAdded.Contains(contactsLevelUPController.EliteContacts[i]))
            {
                EliteAdded.Add(contactsLevelUPController.EliteContacts[i]);

                GameObject spawnedPortrait = Instantiate(ContactPortraitPrefab, ContactsParent);

                spawnedPortrait.transform.GetChild(0).GetComponent<Text>().text = contactsLevelUPController.SelectedContactName("elite", i);

                Image spawnedImg = spawnedPortrait.transform.GetChild(1).GetComponent<Image>();

                spawnedImg.sprite = contactsLevelUPController.EliteContacts[i];

                tController.ContactStatImages.Add(spawnedImg);
            }
        }

        // Same pattern for the underworld group; all portraits share ContactsParent, so they
        // appear grouped in the order academic, bureaucrat, elite, underworld.
        for (int i = 0; i < cSheet.Underworld; i++)
        {
            if (!UnderworldAdded.Contains(contactsLevelUPController.UnderworldContacts[i]))
            {
                UnderworldAdded.Add(contactsLevelUPController.UnderworldContacts[i]);

                GameObject spawnedPortrait = Instantiate(ContactPortraitPrefab, ContactsParent);
                
                spawnedPortrait.transform.GetChild(0).GetComponent<Text>().text = contactsLevelUPController.SelectedContactName("underworld", i);

                Image spawnedImg = spawnedPortrait.transform.GetChild(1).GetComponent<Image>();

                spawnedImg.sprite = contactsLevelUPController.UnderworldContacts[i];

                tController.ContactStatImages.Add(spawnedImg);
            }
        }

        //Final ability to learn per skill

        if (cSheet.Intelligence >= 6f && cSheet.Intelligence < 7f)
        {
            // Each attribute maps to a tier: below 6 gives no item, 6 to under 7 gives ability 0,
            // 7 to under 8 gives abilities 0 and 1, and 8 to under 10.1 gives abilities 0, 1 and
            // 2; e.g. Intelligence 7.5 spawns two items, while 10.1 or more matches no branch and
            // spawns none.
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            // The item copies the sprite from the bar controller's button image and translates the
            // ability text through that text's transform; child 1 is the Image and child 0 the
            // Text, as in the portrait prefab.
            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = intelligenceBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(intelligenceBarController.abilityTexts[0].transform);
        }
		else if (cSheet.Intelligence >= 7f && cSheet.Intelligence < 8f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = intelligenceBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(intelligenceBarController.abilityTexts[0].transform);

            // The second tier adds ability 1 after ability 0, so items keep index order within the
            // attribute.
            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = intelligenceBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(intelligenceBarController.abilityTexts[1].transform);
        }
		else if (cSheet.Intelligence >= 8f && cSheet.Intelligence < 10.1f)
        {
            // Top tier; the bar controller's buttonImage and abilityTexts need at least three
            // entries here.
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = intelligenceBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(intelligenceBarController.abilityTexts[0].transform);

            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = intelligenceBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(intelligenceBarController.abilityTexts[1].transform);

            GameObject spawnedItem3 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem3.transform.GetChild(1).GetComponent<Image>().sprite = intelligenceBarController.buttonImage[2].sprite;
            spawnedItem3.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(intelligenceBarController.abilityTexts[2].transform);
        }

        // Perception is handled after Intelligence, so its items follow Intelligence's in
        // AbilitiesParent; the thresholds match the Intelligence block.
        if (cSheet.Perception >= 6f && cSheet.Perception < 7f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = perceptionBarController.buttonImage[0].sprite;
			spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(perceptionBarController.abilityTexts[0].transform);
		}
		else if (cSheet.Perception >= 7f && cSheet.Perception < 8f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = perceptionBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(perceptionBarController.abilityTexts[0].transform);

            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = perceptionBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(perceptionBarController.abilityTexts[1].transform);
        }
        else if (cSheet.Perception >= 8f && cSheet.Perception < 10.1f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = perceptionBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(perceptionBarController.abilityTexts[0].transform);

            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = perceptionBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(perceptionBarController.abilityTexts[1].transform);

            GameObject spawnedItem3 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem3.transform.GetChild(1).GetComponent<Image>().sprite = perceptionBarController.buttonImage[2].sprite;
            spawnedItem3.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(perceptionBarController.abilityTexts[2].transform);
        }

        // Charisma uses the same thresholds and comes third in the ability list.
        if (cSheet.Charisma >= 6f && cSheet.Charisma < 7f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = charismaBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(charismaBarController.abilityTexts[0].transform);
        }
        else if (cSheet.Charisma >= 7f && cSheet.Charisma < 8f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = charismaBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(charismaBarController.abilityTexts[0].transform);

            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = charismaBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(charismaBarController.abilityTexts[1].transform);
        }
        else if (cSheet.Charisma >= 8f && cSheet.Charisma < 10.1f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = charismaBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(charismaBarController.abilityTexts[0].transform);

            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = charismaBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(charismaBarController.abilityTexts[1].transform);

            GameObject spawnedItem3 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem3.transform.GetChild(1).GetComponent<Image>().sprite = charismaBarController.buttonImage[2].sprite;
            spawnedItem3.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(charismaBarController.abilityTexts[2].transform);
        }

        // Endurance abilities are chosen by the sheet's Vigor value, with the same thresholds, and
        // come last.
        if (cSheet.Vigor >= 6f && cSheet.Vigor < 7f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = enduranceBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(enduranceBarController.abilityTexts[0].transform);
        }
        else if (cSheet.Vigor >= 7f && cSheet.Vigor < 8f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = enduranceBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(enduranceBarController.abilityTexts[0].transform);

            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = enduranceBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(enduranceBarController.abilityTexts[1].transform);
        }
        else if (cSheet.Vigor >= 8f && cSheet.Vigor < 10.1f)
        {
            GameObject spawnedItem = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem.transform.GetChild(1).GetComponent<Image>().sprite = enduranceBarController.buttonImage[0].sprite;
            spawnedItem.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(enduranceBarController.abilityTexts[0].transform);

            GameObject spawnedItem2 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem2.transform.GetChild(1).GetComponent<Image>().sprite = enduranceBarController.buttonImage[1].sprite;
            spawnedItem2.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(enduranceBarController.abilityTexts[1].transform);

            GameObject spawnedItem3 = Instantiate(AbilityItemPrefab, AbilitiesParent);

            spawnedItem3.transform.GetChild(1).GetComponent<Image>().sprite = enduranceBarController.buttonImage[2].sprite;
            spawnedItem3.transform.GetChild(0).GetComponent<Text>().text = TranslationController.instance.GetTranslated(enduranceBarController.abilityTexts[2].transform);
        }

        // Each group label combines the translated text with tab characters and the count in two
        // decimals, e.g. 3 becomes "3.00"; Academics and Elites get two tabs, Bureaucrats and
        // Underworld one.
        Academics.text = TranslationController.instance.GetTranslated(Academics.transform) + "\t\t" + cSheet.Academics.ToString("F2");
        Bureaucrats.text = TranslationController.instance.GetTranslated(Bureaucrats.transform) + "\t" + cSheet.Bureaucrats.ToString("F2");
        Elites.text = TranslationController.instance.GetTranslated(Elites.transform) + "\t\t" + cSheet.Elites.ToString("F2");
        Underworld.text = TranslationController.instance.GetTranslated(Underworld.transform) + "\t" + cSheet.Underworld.ToString("F2");

    }
}
