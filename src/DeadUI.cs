/*
 * Each enable of this death panel counts a death, shows a video ad and resets the count once it
 * reaches 2, plays a sound, then opens the panel and binds its buttons.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class DeadUI : GameplayPanelUI
{
	[Header("Buttons")]
	[SerializeField] AudioClip clip;

	private void Awake()
	{
		Game.Add(this);
	}

	private void OnDestroy()
	{
		Game.Remove(this);
	}

	protected void OnEnable()
	{
		Data.deathCount++;
		if (Data.deathCount == 2)
		{
			Advertisement.Show("video");
			Data.deathCount = 0;
		}
		AudioSystem.PlaySFXOneShot(clip);
		Open();
		BindGameplayElements();
	}

	protected void OnDisable()
	{
		UnbindGameplayElements();
	}
}
