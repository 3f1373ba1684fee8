/*
 * On enable, fills the current-case card from the current case entity and shows the old-cases list
 * only when the case number is above zero.
 */
using System;
using UnityEngine;

public class CasesUIController : MonoBehaviour
{
	private void OnEnable()
	{
		this.AssignCasePrefabCount();
		this.OpenHistoryIfNecessary();
		this.currentCaseObject.GetComponent<CaseObjectUIController>().AssignValues(this.currentCaseController.currentCaseEntity.CaseName, this.currentCaseController.currentCaseEntity.ClientName, this.currentCaseController.currentCaseEntity.Brief, this.currentCaseController.GetCharacterSprite(this.currentCaseController.currentCaseEntity.ClientName));
		if (!this.casesGameObject.activeSelf)
		{
			this.casesGameObject.SetActive(true);
		}
	}

	private void OpenHistoryIfNecessary()
	{
		if (this.casePrefabCount > 0)
		{
			this.oldCases.SetActive(true);
			return;
		}
		this.oldCases.SetActive(false);
	}

	/// <summary>
	/// Takes the number from the case file name, e.g. "case3" → 3, so history is shown; "case0" → 0
	/// and history is hidden. If parsing fails, TryParse overwrites result with 0, so history is
	/// hidden too.
	/// </summary>
	private void AssignCasePrefabCount()
	{
		int result = -1;
		int.TryParse(this.currentCaseController.CurrentCaseFileName.Replace("case", string.Empty), out result);
		this.casePrefabCount = result;
	}

	public MainController mainController;

	public CurrentCaseController currentCaseController;

	public GameObject casesGameObject;

	public GameObject oldCases;

	public GameObject currentCaseObject;

	private int casePrefabCount;
}
