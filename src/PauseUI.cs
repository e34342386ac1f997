/*
 * Pause panel: enabling it opens it, sets Game.pause and binds the transitions, gameplay buttons,
 * tab and language buttons and volume sliders; disabling it clears the pause and undoes every
 * binding. The Pause key disables it. Slider changes are written to Data and applied through
 * AudioSystem, and a language change refreshes every TextUI found in the scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PauseUI : GameplayPanelUI
{
    [Header("Tabs")]
	[SerializeField] ButtonUI _settingsButton;
	[SerializeField] GameObject _settingsTab;

	[SerializeField] ButtonUI _mainButton;
	[SerializeField] GameObject _mainTab;

	[Header("Settings")]
	[SerializeField] ButtonUI _englishButton;
	[SerializeField] ButtonUI _spanishButton;

	[Header("Sliders")]
	[SerializeField] Slider music;
    [SerializeField] Slider sfx;
    void Awake()
    {
        // Transitions need their owner before the first OnEnable binds them, and Awake runs before
        // it.
        InitializeTransitions();
    }

	void OnEnable()
	{
		Open();
		Game.pause = true;
        BindTransitions();
        BindGameplayElements();
        BindElements();
        OnEnableSliders();
	}

	void OnDisable()
	{
		Game.pause = false;
        UnbindTransitions();
        UnbindGameplayElements();
        UnbindElements();
        OnDisableSliders();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Pause))
        {
            // Disabling the object runs OnDisable, which clears the pause flag and the bindings.
            gameObject.SetActive(false);   
        }
    }

    void OnEnableSliders()
    {
        // The sliders are set before the listeners are added, so loading the saved values neither
        // writes them back nor calls AudioSystem.
        music.value = Data.music;
        sfx.value = Data.sfx;
        music.onValueChanged.AddListener(OnMusicValueChanged);
        sfx.onValueChanged.AddListener(OnSfxValueChanged);
    }

    void OnDisableSliders()
    {
        music.onValueChanged.RemoveListener(OnMusicValueChanged);
        sfx.onValueChanged.RemoveListener(OnSfxValueChanged);
    }

    void OnMusicValueChanged(float value)
    {
        Data.music = value;
        AudioSystem.UpdateMusicVolume();
    }

    void OnSfxValueChanged(float value)
    {
        Data.sfx = value;
        AudioSystem.UpdateSFXVolume();
    }

	void BindElements()
	{
		_settingsButton.onClick += OpenSettingsTab;
		_mainButton.onClick += OpenMainTab;
		_englishButton.onClick += SetEnglish;
		_spanishButton.onClick += SetSpanish;
	}

	void UnbindElements()
	{
		_settingsButton.onClick -= OpenSettingsTab;
		_mainButton.onClick -= OpenMainTab;
		_englishButton.onClick -= SetEnglish;
		_spanishButton.onClick -= SetSpanish;
	}

	/// <summary>
	/// A true argument shows that tab and hides its button, which only opens the tab already shown.
	/// </summary>
	void ToggleTabs(bool main, bool settings)
	{
		_settingsButton.SetActive(!settings);
		_mainButton.SetActive(!main);

		_settingsTab.SetActive(settings);
		_mainTab.SetActive(main);
	}

	void OpenMainTab()
	{
		ToggleTabs(true, false);
	}

	void OpenSettingsTab()
	{
		ToggleTabs(false, true);
	}

	void SetEnglish()
	{
		Data.language = (int)Language.English;
		UpdateTexts();
	}

	void SetSpanish()
	{
		Data.language = (int)Language.Spanish;
		UpdateTexts();
	}

	public void SetControls(int value)
	{
		Data.aimFireMode = (AimFireMode)value;
	}

	void UpdateTexts()
	{
		// FindObjectsOfType returns only active objects; inactive TextUIs pick up the language in
		// their own OnEnable.
		TextUI[] textUIs = FindObjectsOfType<TextUI>();
		for (int i = 0; i < textUIs.Length; i++)
		{
			textUIs[i].SetLanguage();
		}
	}
}
