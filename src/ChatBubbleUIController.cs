/*
 * Fills a chat bubble with an author and text. When a ghost text is present, that text also
 * receives the message and the content's typewriter is enabled to animate it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBubbleUIController : MonoBehaviour
{
	public void InstantiateChatBubbleNormal(string author, string txt)
	{
		if (this.ghostScript != null)
		{
			this.ghostScript.text = txt;
		}
		if (this.writer != null)
		{
			this.writer.text = author;
		}
		this.content.text = txt;
		if (this.ghostScript != null)
		{
			this.content.GetComponent<TypeWriterClassic>().enabled = true;
		}
	}

	/// <summary>
	/// Non-narrative lines get the author wrapped in a rich-text colour tag chosen by speaker type,
	/// e.g. a judge named "Judge" saying "Order" gives
	/// &lt;color=#34ea9d&gt;Judge&lt;/color&gt;:"Order".
	/// </summary>
	public void InstantiateChatBubbleCourtroom(EChatType chatType, string author, string txt)
	{
		if (chatType != EChatType.Narrative)
		{
			string text = string.Empty;
			if (chatType == EChatType.AttorneyDialogue)
			{
				text = "#4196df";
			}
			else if (chatType == EChatType.ClientDialogue)
			{
				text = "#eaae3b";
			}
			else if (chatType == EChatType.JudgeDialogue)
			{
				text = "#34ea9d";
			}
			else if (chatType == EChatType.WitnessDialogue)
			{
				text = "#ca2fd4";
			}
			author = string.Concat(new string[]
			{
				"<color=",
				text,
				">",
				author,
				"</color>"
			});
			// The typewriter gets the same colour as its start tag.
			this.content.GetComponent<TypeWriterClassic>().StartColorTag = text;
			if (this.ghostScript != null)
			{
				this.ghostScript.text = author + ":\"" + txt + "\"";
			}
			this.content.text = author + ":\"" + txt + "\"";
			if (this.ghostScript != null)
			{
				this.content.GetComponent<TypeWriterClassic>().enabled = true;
				return;
			}
		}
		else if (chatType == EChatType.Narrative)
		{
			// Narrative lines show plain text without an author. They don't enable the typewriter
			// or touch the ghost text.
			this.content.text = txt;
		}
	}

	public Text writer;

	public Text content;

	public Text ghostScript;
}
