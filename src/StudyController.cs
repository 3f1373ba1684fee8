/*
 * Turns holding Space into a charged study action. While the study button is active, the fill
 * image grows at 0.9 per second and the label reads loading; releasing Space drains the fill at
 * the same rate and restores the label. A full fill, reached after about 1.1 s, resets the image,
 * improves the argument for this disk's group and locks input. The lock only counts down once the
 * tutorial is past step 40, and it lifts one second after that.
 */
using UnityEngine;
using UnityEngine.UI;
public class StudyController : MonoBehaviour
{
    public ArgumentsPageUIControllerNew argumentsPageUIController;
    public Image fillImage;
    public GameObject studyButton;
    public bool isLocked;
    float countDown=1f;
    string realText;
    private void OnEnable()
    {
        // Keeps the label as it reads on enable so it can be put back after the loading text.
        realText = GetComponent<ZoomedDiskUIController>().StudyButtonText.text;
    }
    void Update()
    {
        if (!isLocked)
        {
            if (Input.GetKey(KeyCode.Space) && studyButton.gameObject.activeSelf == true)
            {

                if (fillImage.fillAmount < 1)
                {
                    GetComponent<ZoomedDiskUIController>().StudyButtonText.text = "loading...";
                    fillImage.fillAmount += Time.deltaTime * 0.9f;

                
               
                }
                else
                {
                    fillImage.fillAmount = 0;

                
                    LockForASecond();
                    GetComponent<ZoomedDiskUIController>().StudyButtonText.text = realText;
                    argumentsPageUIController.ImproveArgument(GetComponent<ZoomedDiskUIController>().groupID);


                }
            }
            else
            {
                GetComponent<ZoomedDiskUIController>().StudyButtonText.text = realText;
                if (fillImage.fillAmount > 0)
                {
                    fillImage.fillAmount -= Time.deltaTime * 0.9f;
               



                }
            }
        }
        else
        {
            if (argumentsPageUIController.tController.CurrentTutorialStep > 40)
            {
                countDown -= Time.deltaTime;
                if (countDown < 0f)
                {
                    isLocked = false;
                    countDown = 1f;
                }
            }
        }
        
    }
    public void LockForASecond()
    {
        isLocked = true;
    }
}
