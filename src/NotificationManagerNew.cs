/*
 * Runs a fixed pool of notification items as a vertical queue, where each item's CurrentPosition
 * is its slot and -1 marks a free item. CreateNotification finds the tail of the queue, fills the
 * first free item, sends it to the tail and applies tutorial-specific highlights and locks.
 * CreateStatNotifications sums stat gains into at most four such notifications. MoveUpTheOthers
 * shifts the items behind a given slot. The pool size bounds how many notifications can be shown
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class NotificationManagerNew : MonoBehaviourWait
{
    /// <summary>
    /// Pool of items reused for every notification; nothing here creates new ones.
    /// </summary>
    public List<NotificationItemControllerNew> notifications;

    public Sprite[] notificationIcons;
    public List<Vector3> startPositions;
    public CallPageUIController callPageUIController;
    public TutorialController tController;
    /// <summary>
    /// Slot index given to the next notification; recomputed on each CreateNotification call.
    /// </summary>
    int QueueEnd;

    // Start is called before the first frame update
    public void Start()
    {
        QueueEnd = 0;

        GetInitialPositions();
    }

    void GetInitialPositions()
    {
        startPositions = new List<Vector3>();

        foreach (NotificationItemControllerNew notification in notifications)
        {
            startPositions.Add(notification.transform.localPosition);
        }
    }

    /// <summary>
    /// QueueEnd becomes one past the highest occupied slot, or 0 if none: positions -1, 0 and 1
    /// give 1, then 2, while all -1 give 0 because 0 &lt;= -1 fails.
    /// </summary>
    public void CreateNotification(ENotificationIcon icon, string Title, string Message)
    {
        QueueEnd = 0;

        bool HasExisting = false;
        foreach (NotificationItemControllerNew notification in notifications)
        {
            if (QueueEnd <= notification.CurrentPosition)
            {
                QueueEnd = notification.CurrentPosition;
                HasExisting = true;
            }
        }

        if (HasExisting)
            ++QueueEnd;

        NotificationItemControllerNew item = null;
        foreach (NotificationItemControllerNew notification in notifications)
        {
            if (notification.CurrentPosition == -1)
            {
                item = notification;
                break;
            }
        }

        // When every item is occupied, the notification is dropped without any message.
        if (item == null)
            return;

        item.AssignValues(icon, Title, Message);
        item.CurrentPosition = QueueEnd;
        item.MoveLeft();

        // The tutorial step decides the extra effects. Steps 16, 20, 21 and 25 also need a title
        // match, and the 'Improved' check matches the titles built by CreateStatNotifications.
        // Step 8 also advances the tutorial to Step9.
        if (tController.CurrentTutorialStep == 13)
            item.Highlight();

        if (tController.CurrentTutorialStep == 16 && Title.Contains("Improved"))
        {
            callPageUIController.locked = true;
            item.Highlight();
            item.closeButton.interactable = true;
            OSAssistantUIController.Generate("Voila", "Your answer was smart enough and resulted in an improvement to your overall intelligence stat.");
        }
        else if (tController.CurrentTutorialStep == 8)
        {
            callPageUIController.locked = true;
            item.Highlight();
            OSAssistantUIController.Generate("Evidence Files", "I downloaded the documents. It can be used in the courtroom to boost your defense. Click the next highlighted answer so we can learn more about the event.");
            tController.Step9();
        }
        else if(tController.CurrentTutorialStep == 20 || tController.CurrentTutorialStep == 21)
        {
            if (Title.Contains("rgument"))
            {
                callPageUIController.locked = true;
                item.Highlight();

            }
        }
        else if (tController.CurrentTutorialStep == 25 && Title.Contains("itness"))
        {
            callPageUIController.locked = true;
            item.Highlight();
        }
        else if (tController.CurrentTutorialStep == 41)
            item.Highlight();
    }


    /// <summary>
    /// Each key must hold a '-' with the stat code after it, for example 'x-PERC', and unknown
    /// codes are ignored. Gains are summed per stat, so several gains to one stat give a single
    /// notification.
    /// </summary>
    public void CreateStatNotifications(Dictionary<string, float> latestStatIncreases)
    {
        float totalPerception = 0;
        float totalCharisma = 0;
        float totalIntellect = 0;
        float totalVigor = 0;
        foreach (var pair in latestStatIncreases)
        {
            string[] key = pair.Key.Split('-');
            switch (key[1])
            {
                case "PERC":
                    totalPerception += pair.Value;
                    break;
                case "CHAR":
                    totalCharisma += pair.Value;                    
                    break;                
                case "INTEL":
                    totalIntellect += pair.Value;
                    break;
                case "VIGOR":
                    totalVigor += pair.Value;
                    break;
            }
        }

        // Only positive totals are shown, formatted to two decimals. They queue in this fixed
        // order: perception, charisma, intelligence, then vigor under the Endurance title.
        if (totalPerception > 0)
            CreateNotification(ENotificationIcon.Perception, "Perception Improved", "Perception stat increased by " + totalPerception.ToString("F2"));

        if (totalCharisma > 0)
            CreateNotification(ENotificationIcon.Charisma, "Charisma Improved", "Charisma stat increased by " + totalCharisma.ToString("F2"));

        if (totalIntellect > 0)
            CreateNotification(ENotificationIcon.Intelligence, "Intelligence Improved", "Intelligence stat increased by " + totalIntellect.ToString("F2"));

        if (totalVigor > 0)
            CreateNotification(ENotificationIcon.Vigor, "Endurance Improved", "Endurance stat increased by " + totalVigor.ToString("F2"));
    }


    /// <summary>
    /// Moves up every occupied item behind startPosition; free items at -1 and those at or ahead of
    /// it stay put.
    /// </summary>
    public void MoveUpTheOthers(int startPosition)
    {
        foreach (NotificationItemControllerNew notification in notifications)
        {
            if (notification.CurrentPosition != -1 && notification.CurrentPosition > startPosition)
                notification.MoveUp();
        }
    }
}
