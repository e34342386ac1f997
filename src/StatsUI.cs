/*
 * Bar widget: the front image's fill jumps to each new value, while the back image moves toward it
 * at _speed per second, leaving a trailing bar. Fills change only when _useSliders is on. The text
 * shows whole numbers, either as one value/max string or as two separate texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsUI : EntityGameObject
{
	[Header("Slider")]
	[SerializeField] bool _useSliders;
	[SerializeField] float _speed;
	[SerializeField] Image _frontBar;
	[SerializeField] Image _backBar;

	[Header("Text")]
	[SerializeField] bool _useValueText;
	[SerializeField] bool _useMaxValueText;
	[SerializeField] bool _useUniValue;
	[SerializeField] Text _valueText;
	[SerializeField] Text _maxValueText;

	public float _value;

	public float value { get => GetValue(); set => SetValue(value); }

	void Start() 
	{
		if (_valueText)
		{
			_valueText.gameObject.SetActive(_useValueText);
		}
		if (_maxValueText)
		{
			_maxValueText.gameObject.SetActive(_useMaxValueText);
		}
	}

	void Update()
	{
		if (!_useSliders) return;

		UpdateBackSlider();
	}

	float GetValue()
	{
		// This reads the front fill, not _value, so with sliders off it returns the old fill
		// rather than the last value set.
		return _frontBar.fillAmount;
	}

	void SetValue(float value)
	{
		_value = value;
		if (!_useSliders) return;
		_frontBar.fillAmount = _value;
	}

	void UpdateBackSlider()
	{
		_backBar.fillAmount = Mathf.MoveTowards(_backBar.fillAmount, _value, Time.deltaTime * _speed);
	}

	public void SetText(float value, float max)
	{
		// The cast truncates, so 12.9 of 100 shows as 12/100.
		string valueString = ((int)value).ToString();
		string maxString = ((int)max).ToString();

		if (_useUniValue)
		{
			_valueText.text = string.Format("{0}/{1}", valueString, maxString);
		}
		else
		{
			if (_useValueText)
			{
				_valueText.text = valueString;
			}
			if (_useMaxValueText)
			{
				_maxValueText.text = maxString; 
			}
		}
	}
}
