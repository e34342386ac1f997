/*
 * Main menu: while it is enabled, the play and credits buttons load the Level and Credits scenes
 * through LoadingUI, and the settings button activates the settings object. The title and button
 * texts, images and shadows are exposed read-only to other code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class Menu : MonoBehaviour
{
    [SerializeField] MenuMessage _message;

    [SerializeField] Text _title1;
    [SerializeField] Shadow _titleShadow1;

    [SerializeField] Text _title2;
    [SerializeField] Shadow _titleShadow2;

    [Space]
    [SerializeField] Image _button1;
    [SerializeField] Shadow _buttonShadow1;

    [SerializeField] Image _button2;
    [SerializeField] Shadow _buttonShadow2;

    [Space]
    [SerializeField, FormerlySerializedAs("_button")] ButtonUI _playButton;
    [SerializeField, FormerlySerializedAs("_credits")] ButtonUI _creditsButton;

	[Header("Settings")]
	[SerializeField] Settings _settigs;
	[SerializeField] ButtonUI _settingsButton;

    /// <summary>
    /// These are getters only; the references are assigned in the inspector.
    /// </summary>
    public Text title1 => _title1;
    public Shadow titleShadow1 => _titleShadow1;
    public Text title2 => _title2;
    public Shadow titleShadow2 => _titleShadow2;

    public Image button1 => _button1;
    public Shadow buttonShadow1 => _buttonShadow1;
    public Image button2 => _button2;
    public Shadow buttonShadow2 => _buttonShadow2;

    void OnEnable()
    {
        _playButton.onClick += LoadLevel;
        _creditsButton.onClick += LoadCredits;
		_settingsButton.onClick += OpenSettings;
    }

    void OnDisable()
    {
        // Each -= undoes the matching += in OnEnable, so handlers are not added twice when the
        // menu is enabled again.
        _playButton.onClick -= LoadLevel;
        _creditsButton.onClick -= LoadCredits;
		_settingsButton.onClick -= OpenSettings;
    }

    void LoadLevel()
    {
        LoadingUI loading = Game.Get<LoadingUI>();
        loading.Load("Level");
    }

    void LoadCredits()
    {
        LoadingUI loading = Game.Get<LoadingUI>();
        loading.Load("Credits");
    }

	void OpenSettings()
	{
		_settigs.SetActive(true);
	}
}
