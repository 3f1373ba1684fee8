/*
 * Builds the four objection choices shown to the player. These are the real one, taken from a
 * dialogue title, plus three others drawn from a shuffled copy of ObjectionsList, all shuffled
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ObjectionHelper : MonoBehaviourWait
{
    public CourtroomController cController;

    public string[] ObjectionsList;

    public string[] ShuffledUserObjections(DialogueItemEntity objectionEntity, UnityAction<string> OnRealObjectionDecided)
    {
        string chosenObjection = GetObjectionText(objectionEntity);

        // The caller learns the real objection before the choices are built.
        OnRealObjectionDecided(chosenObjection);

        string[] shuffledObjectionsArray = ShuffledObjections();

        string[] returnArray = new string[4];
        returnArray[0] = chosenObjection;

        int counter = 0;
        for (int i = 0; i < ObjectionsList.Length; i++)
        {
            // Entries that contain the real text as a substring are skipped; with fewer than three
            // others, the unused slots stay null.
            if (!shuffledObjectionsArray[i].Contains(chosenObjection))
            {
                returnArray[counter + 1] = shuffledObjectionsArray[i];
                counter++;
            }

            if (counter == 3)
                break;

        }

        DataStructuresHelper.Shuffle(ref returnArray);

        return returnArray;
    }


    string[] ShuffledObjections()
    {
        string[] tempArray = new string[ObjectionsList.Length];
        ObjectionsList.CopyTo(tempArray, 0);

        DataStructuresHelper.Shuffle(ref tempArray);
        return tempArray;
    }

    string GetObjectionText(DialogueItemEntity objectionEntitity)
    {
        // Removes brackets, turns underscores into spaces and trims, so '[Hearsay_Rule]' becomes
        // 'Hearsay Rule'.
        return objectionEntitity.dialogueTitle.Replace("[", string.Empty).Replace("]", string.Empty).Replace("_", " ").Trim();
    }
}
