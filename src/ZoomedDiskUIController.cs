/*
 * Drives one on-screen zoomed view of a disk. Other components reach it through the static self
 * reference. ShowZoomedDisk copies text, colour and panel state from the disk's DiskUIController
 * and records the disk's position. Update keeps the view at that position and toggles the detail
 * panel on left clicks. Some tutorial steps advance the tutorial or block the toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class ZoomedDiskUIController : MonoBehaviour
{
    public TutorialController tController;
    /// <summary>
    /// Assigned in Start. Every static method dereferences it, so one instance must have started
    /// first.
    /// </summary>
    public static ZoomedDiskUIController self;

    public TMP_Text ArgumentTitle;
    public TMP_Text ArgumentDescription;
    public TMP_Text HarmCareText;
    public TMP_Text CheatFairText;
    public TMP_Text BetrayalLoyalText;
    public TMP_Text SubversAuthText;
    public TMP_Text DegredateSanctityText;
    public GameObject panel;
    public Image fillImage;

    public TMP_Text StudyButtonText;
    public int groupID;

    public bool isLocked;
    /// <summary>
    /// Set by ShowZoomedDisk with z forced to 0, then reapplied every frame in Update.
    /// </summary>
    public static Vector3 screenPoint;

    public GameObject tutButtonObj;
    private void Start()
    {
        self = this;
        HideZoomedDisk();
    }

    public static void HideZoomedDisk()
    {
        self.fillImage.fillAmount = 0;
        self.gameObject.SetActive(false);
    }

    public static void ShowZoomedDisk(GameObject g)
    {
        // While isLocked, content and position are left unchanged, but the tutorial checks below
        // still run.
        if (!self.isLocked)
        {
            screenPoint = new Vector3(g.transform.position.x, g.transform.position.y, 0);
            DiskUIController dController = g.GetComponent<DiskUIController>();
            self.groupID = dController.groupID; 
            // At colour index 7 the study prompt is hidden; any other index shows it with the
            // group title.
            if(dController.currentColorIndex != 7)
            {
                self.StudyButtonText.transform.parent.gameObject.SetActive(true);
                self.StudyButtonText.text = "hold space key to study \n'" + dController.ArgumentGroupTitle.text + "' disks";
            }
            else
            {
                self.StudyButtonText.transform.parent.gameObject.SetActive(false);
            }
            self.ArgumentTitle.text = dController.ArgumentGroupTitle.text;
            self.ArgumentDescription.text = dController.ArgumentDescription.text;
            self.HarmCareText.text = dController.HarmCareText.text;
            self.CheatFairText.text = dController.CheatFairText.text;
            self.BetrayalLoyalText.text = dController.BetrayLoyalText.text;
            self.SubversAuthText.text = dController.SubverAuthText.text;
            self.DegredateSanctityText.text = dController.SanctDegredText.text;
            self.GetComponent<Image>().color = dController.diskColorOptions[dController.currentColorIndex];
            if (dController.panel.activeSelf)
            {
                self.panel.SetActive(true);
            } else
            {
                self.panel.SetActive(false);
            }
            self.gameObject.SetActive(true);
        }

        // At step 29, hovering any disk shows the tutorial button and moves to step 30. At step
        // 42, only a view titled "Evidence" moves to step 43.
        if(self.tController != null && self.tController.CurrentTutorialStep == 29)
        {
            self.tutButtonObj.SetActive(true);
            self.tController.Step30();
        }
        else if(self.tController != null && self.tController.CurrentTutorialStep == 42 && self.ArgumentTitle.text == "Evidence")
        {
            self.tController.Step43();
        }
    }

    void Update()
    {
        if(self.gameObject.activeSelf)
        {
            self.gameObject.transform.position = screenPoint;
        }
        if (self.gameObject.activeSelf && Input.GetMouseButtonDown(0))
        {
            // With a tutorial controller, clicks are ignored at steps 30–31 and 34–41; step 35,
            // for example, fails the second test. Without a controller, every click toggles the
            // panel.
            if(tController == null || tController.CurrentTutorialStep <= 29 || tController.CurrentTutorialStep >= 32)
            {
                if(tController == null || tController.CurrentTutorialStep <= 33 || tController.CurrentTutorialStep >= 42)
                {
                    if(panel.activeSelf)
                        panel.SetActive(false);
                    else
                        panel.SetActive(true);
                }
            }
        }
    }
}
