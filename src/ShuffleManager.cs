/*
 * Collects Text components for shuffling: up to nine recent chat texts and every answer text. The
 * static ShuffleAll works through the instance set in Start and enables the TextShuffler on each
 * Text that still exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShuffleManager : MonoBehaviour
{

    public List<Text> tempChatTexts = new List<Text>();
    public List<Text> tempAnswerTexts = new List<Text>();

    static ShuffleManager self;
    // Start is called before the first frame update
    void Start()
    {
        self = this;
    }

    public void AddToChatShuffle(Text t)
    {
        // At nine entries the oldest is dropped first, so the list never exceeds nine.
        if (tempChatTexts.Count < 9)
        {
            tempChatTexts.Add(t);
        }
        else
        {
            tempChatTexts.RemoveAt(0);
            tempChatTexts.Add(t);
        }
    }

    public void AddToAnswerShuffle(Text t)
    {
        tempAnswerTexts.Add(t);
    }
    public static void ShuffleAll()
    {
        foreach (Text t in self.tempChatTexts)
        {
            if (t!=null)
            {
                t.GetComponent<TextShuffler>().enabled = true;
            }
        }
        foreach (Text t in self.tempAnswerTexts)
        {
            if (t != null)
            {
                t.GetComponent<TextShuffler>().enabled = true;
            }
        }
    }
}
