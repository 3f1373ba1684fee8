/*
 * Shows the file name mentioned inside an evidence dialogue's description in a chat item.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvidenceChatItemUIController : MonoBehaviour
{
    public Text fileName;

	public void Instantiate(DialogueItemEntity d)
	{
		// The description must contain a quoted path, and the file name must contain a dot, or the
		// indexing throws.
		string parsed = d.dialogueDescription.Split('\'')[1];

		string parsedFileName = parsed.Split('/')[parsed.Split('/').Length - 1];
		string doubleCheck = parsedFileName.Split('.')[1];

		// The last '-' part of the name before its first dot becomes the shown extension. For
		// example, 'files/report-pdf.txt' is shown as "report.pdf".
		string toRemove = parsedFileName.Split('.')[0].Split('-')[parsedFileName.Split('.')[0].Split('-').Length - 1];
		string trimmedFileName = parsedFileName.Replace("-" + toRemove, string.Empty);

		string extension = parsedFileName.Split('.')[0].Split('-')[parsedFileName.Split('.')[0].Split('-').Length - 1];

		fileName.text = (trimmedFileName.Split('.')[0] + "." + extension);
	}
}
