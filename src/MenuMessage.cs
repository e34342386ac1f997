/*
 * Shows a two-button message panel. The first button deletes all PlayerPrefs, sets Data.version to
 * the running application version, then hides the panel. The second button only hides it. Clicks
 * are wired only while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMessage : EntityGameObject {

	[SerializeField]
	private ButtonUI _button1;

	[SerializeField]
	private ButtonUI _button2;
	
	//-----------------------------------------------

	private void OnEnable()
	{
		_button1.onClick += StartFromScratch;
		_button2.onClick += Close;
	}

	//-----------------------------------------------

	private void OnDisable()
	{
		// Removing the handlers that OnEnable added keeps re-enabling the panel from attaching a
		// second handler to each button.
		_button1.onClick -= StartFromScratch;
		_button2.onClick -= Close;
	}

	//-----------------------------------------------

	private void StartFromScratch()
	{
		PlayerPrefs.DeleteAll();
		Data.version = Application.version;
		Close();
	}
	
	//-----------------------------------------------

	private void Close()
	{
		gameObject.SetActive(false);
	}
	
	//-----------------------------------------------
	
}
