/*
 * In-game HUD panel registered with Game that shows the wave and enemy numbers and fades the boss
 * bar in or out. Its transitions are set up once in Awake and bound only while the panel is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayMainUI : FadePanelUI
{
	[Header("Main UI")]
	[SerializeField] Text _wave;
	[SerializeField] Text _score;
	[SerializeField] StatsUI _bossBar;

	public StatsUI bossBar => _bossBar;

	private void Awake()
	{
		InitializeTransitions();
		Game.Add(this);
	}

	private void OnDestroy()
	{
		Game.Remove(this);
	}

	private void OnEnable()
	{
		BindTransitions();
	}

	private void OnDisable()
	{
		UnbindTransitions();
	}

	public void UpdateWave(int value)
	{
		_wave.text = value.ToString();
	}

	public void UpdateEnemies(int value)
	{
		_score.text = value.ToString();
	}

	public void ActiveBossBar(bool value)
	{
		StartCoroutine(ActiveBossBarCoroutine(value));
	}

	System.Collections.IEnumerator ActiveBossBarCoroutine(bool active)
	{
		CanvasGroup cg = _bossBar.GetComponent<CanvasGroup>();
		float alphaTarget = active ? 1 : 0;
		while (cg.alpha != alphaTarget)
		{
			// At 5 alpha per second a full fade takes 0.2 s, and MoveTowards lands exactly on the
			// target, so the loop ends.
			cg.alpha = Mathf.MoveTowards(cg.alpha, alphaTarget, Time.deltaTime * 5.0f);
			yield return null;
		}
	}
}
