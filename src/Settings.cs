/*
 * On enable, loads the saved music and sfx volumes from Data into the sliders, optionally fades
 * in, and subscribes the close, slider and language handlers; all of them are unsubscribed on
 * disable. Slider changes are written to Data and applied through AudioSystem. The language
 * buttons store the Language as an int and make every found TextUI reapply its text.
 */
using UnityEngine;

public class Settings : Panel
{
    [Header("Settings")]
    [SerializeField]    private bool _autoFadeIn;
    [SerializeField]    private ButtonUI _close;

    [Header("Music & Sfx")]
    [SerializeField]    private SliderUI _music;
    [SerializeField]    private SliderUI _sfx;

    [Header("Language")]
    [SerializeField]    private ButtonUI _english;
    [SerializeField]    private ButtonUI _spanish;

    private void OnEnable()
    {
        // The sliders are filled before their handlers are bound, so setting them here neither
        // writes back to Data nor calls AudioSystem.
        InitializeSliders();

        if(_autoFadeIn)
        {
            FadeIn();
        }

        Bind(true);
        BindSliders(true);
    }

    private void OnDisable()
    {
        Bind(false);
        BindSliders(false);
    }

    private void Bind(bool bind)
    {
        // The close button is optional, and Bind does nothing when it is unassigned.
        if(null == _close) return;

        if (bind)   _close.onClick  += Close;
        else        _close.onClick  -= Close;        
    }

    private void Close()
    {
        SetActive(false);
    }

    private void InitializeSliders()
    {
        _music.value = Data.music;
        _sfx.value = Data.sfx;
    }

    private void BindSliders(bool bind)
    {
        if(bind)
        {
            _music.onValueChange    += OnMusicChanged;
            _sfx.onValueChange      += OnSFXChanged;

            _english.onClick += SetEnglish;
            _spanish.onClick += SetSpanish;
        }
        
        else
        {
            _music.onValueChange    -= OnMusicChanged;
            _sfx.onValueChange      -= OnSFXChanged;

            _english.onClick -= SetEnglish;
            _spanish.onClick -= SetSpanish;
        }    
    }

    private void OnMusicChanged(float value)
    {
        Data.music = value;
        AudioSystem.UpdateMusicVolume();
    }

    private void OnSFXChanged(float value)
    {
        Data.sfx = value;
        AudioSystem.UpdateSFXVolume();
    }

    private void SetEnglish()
    {
        Data.language = (int)Language.English;
        UpdateTexts();
    }

    private void SetSpanish()
    {
        Data.language = (int)Language.Spanish;
        UpdateTexts();
    }

    private void UpdateTexts()
    {
        // FindObjectsOfType returns only active objects, so inactive TextUI components are not
        // refreshed here.
        TextUI[] texts = FindObjectsOfType<TextUI>();

        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].SetLanguage();
        }
    }
}
