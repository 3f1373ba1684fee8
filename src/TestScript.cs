/*
 * Test helper: pressing H passes the app config path, and that same path with -restored appended,
 * to the contacts controller's CopyFilesRecursively.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    public ContactsLevelUpUIController contactsLevelUp;
    public Sprite pattis;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            contactsLevelUp.CopyFilesRecursively(ELVAVAN.Globals.appConfigPath, ELVAVAN.Globals.appConfigPath + "-restored");
        }
    }
}
