/*
 * Shows a text asset's contents in a Text component, filled in the editor, and its button loads
 * the Menu scene through LoadingUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{
	[SerializeField] Text _text;
	[SerializeField] TextAsset _textAsset;
	[SerializeField] ButtonUI _button;



	[ContextMenu("Validate")]
	void OnValidate()
	{
		if (_text && _textAsset)
		{
			_text.text = _textAsset.text;
		}
	}

	void OnEnable()
	{
		_button.onClick += LoadMenu;
	}

	void OnDisable()
	{
		_button.onClick -= LoadMenu;
	}

	void LoadMenu()
	{
		LoadingUI loading = Game.Get<LoadingUI>();
		loading.Load("Menu");
	}
}
