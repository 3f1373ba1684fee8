/*
 * Fills a case card with the case name, client name, brief and client portrait; preserveAspect
 * keeps the portrait from being stretched.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CaseObjectUIController : MonoBehaviour
{
	public void AssignValues(string caseName, string clientName, string brief, Sprite clientSprite)
	{
		this.CaseNameLabel.text = caseName;
		this.ClientName.text = clientName;
		this.Brief.text = brief;
		this.ClientPortrait.sprite = clientSprite;
		this.ClientPortrait.preserveAspect = true;
	}

	public TMP_Text CaseNameLabel;

	public Image ClientPortrait;

	public TMP_Text ClientName;

	public TMP_Text Brief;
}
