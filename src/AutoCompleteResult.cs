using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One suggestion row of an AutoCompleteList; a tap puts its text into the field and closes the list.
/// </summary>
public class AutoCompleteResult : TalnovoButton
{
	public Text label;
	private AutoCompleteList autoCompleteList;

	public AutoCompleteResult SetAutoCompleteList(AutoCompleteList autoCompleteList)
	{
		this.autoCompleteList = autoCompleteList;
		return this;
	}

	public override void OnClick()
	{
		base.OnClick();

		autoCompleteList.inputField.text = label.text;
		autoCompleteList.ClearAllResults();
		autoCompleteList.gameObject.SetActive(false);
	}
}
