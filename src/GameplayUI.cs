/*
 * In-game HUD that registers itself and its death panel with Game. It has setters for the level
 * number, the health, experience and shield bars, a level-up effect and a timed message. Each bar
 * gets value/max as its fill and the raw numbers for its text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameplayUI : MonoBehaviour
{
	[Header("Stats")]
	[SerializeField] Animator _levelup;
	[SerializeField] Text _playerLevel;

	[Header("Message")]
	[SerializeField] CanvasGroup _message;
	[SerializeField] Text _messageText;

	[Header("Bars")]
	[SerializeField] StatsUI _playerhealthBar;
	[SerializeField] StatsUI _playerExpBar;
	[SerializeField] StatsUI _shieldBar;
	
	[Header("Panels")]
	[SerializeField] PauseUI _pauseUI;
	[SerializeField] DeadUI _deadUI;

	private void Awake()
	{
		Game.Add(this);
		Game.Add(_deadUI);
	}

	private void OnDestroy()
	{
		Game.Remove(this);
		Game.Remove(_deadUI);
	}

	public void SetPlayerLevel(int value)
	{
		_playerLevel.text = value.ToString();
	}

	public void SetPlayerHealth(float value, float max)
	{
		// A max of 0 gives infinity or NaN from float division, not an exception.
		_playerhealthBar.value = value / max;
		_playerhealthBar.SetText(value, max);
	}

	public void SetPlayerExp(float value, float max)
	{
		_playerExpBar.value = value / max;
		_playerExpBar.SetText(value, max);
	}

	public void SetShieldBar(float value, float max)
	{
		_shieldBar.value = value / max;
		_shieldBar.SetText(value, max);
	}

	public void PlayLevelup()
	{
		_levelup.SetTrigger("Play");
		// When the 0.5 s shake ends, PlayerLevelupScale sets the scale back to one.
		_playerLevel.transform.DOShakeScale(0.5f, 0.8f, 10, 90).OnComplete(PlayerLevelupScale);
	}

	void PlayerLevelupScale()
	{
		_playerLevel.transform.localScale = Vector3.one;
	}

	public void DisplayMessage(string text)
	{
		_messageText.text = text;
		// A new message stops the last one's fade, so only one sets the alpha.
		StopAllCoroutines();
		StartCoroutine(DisplayMessageCo());
	}

	IEnumerator DisplayMessageCo()
	{
		// The message fades in over 0.25 s, holds for 2 s and fades out over 0.5 s; at 60 fps each
		// fade-in frame adds about 0.067 alpha, so the fade-in takes about 15 frames.
		float alpha = 0;
		float fadeIn = 0.25f;
		float fadeOut = 0.5f;
		float duration = 2;
		_message.alpha = alpha;
		while (_message.alpha < 1)
		{
			alpha = Mathf.MoveTowards(alpha, 1, Time.deltaTime / fadeIn);
			_message.alpha = alpha;
			yield return null;
		}
		yield return new WaitForSeconds(duration);
		while (_message.alpha > 0)
		{
			alpha = Mathf.MoveTowards(alpha, 0, Time.deltaTime / fadeOut);
			_message.alpha = alpha;
			yield return null;
		}
	}
}
