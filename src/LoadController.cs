/*
 * Builds and clears the list of saved-case entries on the load page, and leaves the load screen.
 * CreateLoadObjects checks three folders derived from Globals.appConfigPath. For each one that
 * exists, it instantiates LoadObjectPrefab under loadObjectList, fills it with the inspector
 * strings for the current language and records it in loadObjects. Both revert methods fade every
 * recorded entry, empty the list and play the "Close" animation, and RevertButtonAndContinue also
 * reloads scene 0 after a two-second wait.
 */
using System.Collections.Generic;
using ELVAVAN;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Pixelplacement;

public class LoadController : MonoBehaviourWait
{
    //Singleton
    static public LoadController instance;
    public CanvasGroup titleScreenCanvasGroup;
    public CanvasGroup loadPageCanvasGroup;
    public Transform loadObjectList;
    public Animator loadScreenAnimator;
    public GameObject LoadObjectPrefab;
    public Image backgroundFade;
    public MainController mController;

    //Rosie:

    //Client
    public string RosieClientEN;
    public string RosieClientCH;

    //Title
    public string RosieTitleEN;
    public string RosieTitleCH;

    //Content
    public string RosieContentEN;
    public string RosieContentCH;
    //Ruby:

    //Client
    public string RubyClientEN;
    public string RubyClientCH;

    //Title
    public string RubyTitleEN;
    public string RubyTitleCH;

    //Content
    public string RubyContentEN;
    public string RubyContentCH;
    
    //Satet:

    //Client
    public string SatetClientEN;
    public string SatetClientCH;

    //Title
    public string SatetHeaderEN;
    public string SatetHeaderCH;

    //Content
    public string SatetContentEN;
    public string SatetContentCH;

    /// <summary>
    /// Holds the entries that CreateLoadObjects creates. Each call appends without removing earlier
    /// entries, so only the revert methods empty the list.
    /// </summary>
    public List<LoadObjectController> loadObjects;

    private void Awake() {
        instance = this;
    }

    void Start() {
        // A list already serialized from the inspector is kept, and only a missing one is created,
        // so the loops in the revert methods never enumerate null.
        if(loadObjects == null) {
            loadObjects = new List<LoadObjectController>();
        }
    }

    public void RevertButton() {
        foreach(LoadObjectController _loadObject in loadObjects) {  
            _loadObject.Fade();
        }
        // Clear runs after the loop because removing items while enumerating the same list would
        // throw.
        loadObjects.Clear();

        loadScreenAnimator.Play("Close");
    }

    public void RevertButtonAndContinue() {
        // Blocks clicks on the title screen during the close animation and the wait, and the
        // completion callback re-enables them.
        titleScreenCanvasGroup.blocksRaycasts = false;

        foreach(LoadObjectController _loadObject in loadObjects) {  
            _loadObject.Fade();
        }
        loadObjects.Clear();

        loadScreenAnimator.Play("Close");

        // Tweens a dummy value from 0 to 2 over two seconds with an empty update callback, acting
        // only as a timer. The trailing false makes it ignore Time.timeScale, so the wait still
        // ends while the game is paused. Time scale is then reset to 1 so the reloaded scene is
        // not frozen, and build index 0 is loaded.
        Tween.Value(0, 2, delegate(float x) {
        }, 2, 0, Tween.EaseLinear,
        Tween.LoopType.None, null, delegate() {
            titleScreenCanvasGroup.blocksRaycasts = true;
            Time.timeScale = 1f;
            SceneManager.LoadScene(0);
        }
        , false);
    }

    //Load 
    public void CreateLoadObjects() {
        // Lets the load page receive clicks before any entries appear.
        loadPageCanvasGroup.blocksRaycasts = true;
        // An entry appears only if the folder appConfigPath followed by "-Rosie" exists. The
        // "-Ruby" and "-Satet" checks follow, so entries are always listed in that order.
        if(IOHelper.DirectoryExists(Globals.appConfigPath + "-Rosie", false)) {
            LoadObjectController _object = Instantiate(LoadObjectPrefab, loadObjectList).GetComponent<LoadObjectController>();
            _object.folderPath = Globals.appConfigPath + "-Rosie";
            // caseIndex values 1, 2 and 3 pair with the translation keys "second case", "third
            // case" and "fourth case".
            _object.caseIndex = 1;
            if(TranslationController.selectedLanguage == Language.en) {
                // For title A, client B and a translated label "Client", this gives A(Client:B),
                // while the CH branch puts a space before the parenthesis.
                _object.Header = RosieTitleEN + "(" + TranslationController.instance.GetTranslated("Client") + ":" + RosieClientEN + ")";
                _object.Content = RosieContentEN;

                _object.whichCase = TranslationController.instance.GetTranslated("second case");
                _object.caseTitle = RosieTitleEN;
                _object.clientName = RosieClientEN;

            }
            else if(TranslationController.selectedLanguage == Language.ch) {
                _object.Header = RosieTitleCH + " (" + TranslationController.instance.GetTranslated("Client") + ":" +  RosieClientCH + ")";
                _object.Content = RosieContentCH;

                _object.whichCase = TranslationController.instance.GetTranslated("second case");
                _object.caseTitle =  RosieTitleCH;
                _object.clientName =  RosieClientCH;
            }
            // Added even when the language is neither en nor ch, in which case only folderPath and
            // caseIndex are set here.
            loadObjects.Add(_object);
        }

        if(IOHelper.DirectoryExists(Globals.appConfigPath + "-Ruby", false)) {
            LoadObjectController _object = Instantiate(LoadObjectPrefab, loadObjectList).GetComponent<LoadObjectController>();
            _object.folderPath = Globals.appConfigPath + "-Ruby";
            _object.caseIndex = 2;

            if(TranslationController.selectedLanguage == Language.en) {
                _object.Header = RubyTitleEN + "(" + TranslationController.instance.GetTranslated("Client") + ":" + RubyClientEN + ")";
                _object.Content = RubyContentEN;

                _object.whichCase = TranslationController.instance.GetTranslated("third case");
                _object.caseTitle = RubyTitleEN;
                _object.clientName = RubyClientEN;
            }
            else if(TranslationController.selectedLanguage == Language.ch) {
                _object.Header = RubyTitleCH + " (" + TranslationController.instance.GetTranslated("Client") + ":" + RubyClientCH + ")";
                _object.Content = RubyContentCH;

                _object.whichCase = TranslationController.instance.GetTranslated("third case");
                _object.caseTitle = RubyTitleCH;
                _object.clientName = RubyClientCH;
            }
            loadObjects.Add(_object);
        }

        if(IOHelper.DirectoryExists(Globals.appConfigPath + "-Satet", false)) {
            LoadObjectController _object = Instantiate(LoadObjectPrefab, loadObjectList).GetComponent<LoadObjectController>();
            _object.folderPath = Globals.appConfigPath + "-Satet";
            _object.caseIndex = 3;

            if(TranslationController.selectedLanguage == Language.en) {
                _object.Header = SatetHeaderEN + "(" + TranslationController.instance.GetTranslated("Client") + ":" + SatetClientEN + ")";
                _object.Content = SatetContentEN;

                _object.whichCase = TranslationController.instance.GetTranslated("fourth case");
                _object.caseTitle = SatetHeaderEN;
                _object.clientName = SatetClientEN;
            }
            else if(TranslationController.selectedLanguage == Language.ch) {
                _object.Header = SatetHeaderCH + " (" + TranslationController.instance.GetTranslated("Client") + ":" + SatetClientCH + ")";
                _object.Content = SatetContentCH;

                _object.whichCase = TranslationController.instance.GetTranslated("fourth case");
                _object.caseTitle = SatetHeaderCH;
                _object.clientName = SatetClientCH;
            }
            loadObjects.Add(_object);
        }
    }

}
