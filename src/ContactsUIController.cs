/*
 * Sets the contact grid's cell size, spacing and left padding once at Start to suit the screen's
 * aspect ratio.
 */
using ELVAVAN;
using UnityEngine;
using UnityEngine.UI;

public class ContactsUIController : MonoBehaviour
{
    public GridLayoutGroup contactGridLayout;

    public GameObject contactPrefab;

    public Transform contentTransform;

    public CallPanelUIController callPanelUIController;

    public CallPageUIController cPageUIController;

    public TutorialController tutorialController;
    private void Start()
    {
        // Each supported ratio has its own values: 16:10 and 16:9 use 90 by 90 cells, 3:2 adds a
        // left padding of 11, and 4:3 and 5:4 shrink the cells to 80. The vertical spacing is 20
        // for all five.
        ELVAVAN.EAspectRatio eAspectRatio = ScreenHelper.CurrentAspectRatio();

        // A ratio not matched here keeps the layout set in the inspector.
        if (eAspectRatio == EAspectRatio._16_10)
        {
            Debug.Log("16-10 çalıştı");
            contactGridLayout.cellSize = new Vector2(90, 90);
            contactGridLayout.spacing = new Vector2(13.76f, 20);
        }
        else if (eAspectRatio == EAspectRatio._16_9)
        {
            Debug.Log("16-9 çalıştı");
            contactGridLayout.cellSize = new Vector2(90, 90);
            contactGridLayout.spacing = new Vector2(20.37f, 20);
        }
        else if (eAspectRatio == EAspectRatio._3_2)
        {
            Debug.Log("3-2 çalıştı");
            contactGridLayout.cellSize = new Vector2(90, 90);
            // 16:10 and 16:9 leave padding.left as set in the inspector.
            contactGridLayout.padding.left = 11;
            contactGridLayout.spacing = new Vector2(9.27f, 20);
        }
        else if (eAspectRatio == EAspectRatio._4_3)
        {
            Debug.Log("4-3 çalıştı");
            contactGridLayout.cellSize = new Vector2(80, 80);
            contactGridLayout.padding.left = 7;
            contactGridLayout.spacing = new Vector2(12.34f, 20);
        }
        else if (eAspectRatio == EAspectRatio._5_4)
        {
            Debug.Log("5-4 çalıştı");
            contactGridLayout.cellSize = new Vector2(80, 80);
            contactGridLayout.padding.left = 5;
            contactGridLayout.spacing = new Vector2(6.82f, 20);
        }
    }
}
