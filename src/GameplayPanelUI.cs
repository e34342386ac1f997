/*
 * Base for gameplay panels that share restart, missions and menu buttons. Subclasses bind the
 * handlers when enabled and unbind them when disabled, and any unassigned button is skipped. Retry
 * asks the World to retry and hides the panel; the other two buttons load a scene through
 * LoadingUI.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameplayPanelUI : FadePanelUI
{
	[Header("Gameplay Panel")]
	[SerializeField] ButtonUI restartButton;
	[SerializeField] ButtonUI menuButton;
	[SerializeField] ButtonUI levelsButton;

	protected void BindGameplayElements()
	{
		BindButton(restartButton, Retry);
		BindButton(levelsButton, LoadMissions);
		BindButton(menuButton, LoadMenu);
	}

	protected void UnbindGameplayElements()
	{
		// Removal works because delegates made from the same method on the same instance compare
		// equal, so -= takes off what += added.
		UnbindButton(restartButton, Retry);
		UnbindButton(levelsButton, LoadMissions);
		UnbindButton(menuButton, LoadMenu);
	}

	void BindButton(ButtonUI button, OnClick onClick)
	{
		if (button)
		{
			button.onClick += onClick;
		}
	}

	void UnbindButton(ButtonUI button, OnClick onClick)
	{
		if (button)
		{
			button.onClick -= onClick;
		}
	}

	void Next()
	{
		World world = Game.Get<World>();
		GameData data = Game.Get<GameData>();

		int nextLevel = data.GetNextLevel(world.levelName);
		if (nextLevel == -1)
		{
			LoadingUI loading = Game.Get<LoadingUI>();
			loading.Load("Credits");
		}
	}

	void Retry()
	{
		World world = Game.Get<World>();
		world.Retry();
		SetActive(false);
	}

	void Continue()
	{
		ShowOptions option = new ShowOptions();
		option.resultCallback = ContinueReward;
		Advertisement.Show("rewardedVideo", option);
	}

	void ContinueReward(ShowResult result)
	{
		// Only a finished ad hides the panel; a skipped or failed result leaves it open.
		if (result == ShowResult.Finished)
		{
			World world = Game.Get<World>();
			if (null == world) return;
			SetActive(false);
		}
	}

	void LoadMissions()
	{
		LoadingUI loading = Game.Get<LoadingUI>();
		loading.Load("Mission Select");
	}

	void LoadMenu()
	{
		LoadingUI loading = Game.Get<LoadingUI>();
		loading.Load("Menu");
	}
}
