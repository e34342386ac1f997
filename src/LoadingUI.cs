/*
 * Persistent loading screen: the first instance registers with Game and survives scene loads, and
 * later instances destroy themselves. Load stores the scene name and triggers the animator.
 * LoadingStart then loads that level asynchronously, fills the slider with its progress, and
 * triggers Ended when it is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingUI : EntityGameObject
{
	public bool loading { get; protected set; }

	[SerializeField] Image _slider;
	[SerializeField] Animator _anim;

	private string loadSceneName;

	void Awake()
	{
		if (Game.Exists<LoadingUI>()) Destroy(gameObject);
		else
		{
			Game.Add(this);
			DontDestroyOnLoad(gameObject);
		}
	}

	void OnDestroy()
	{
		Game.Remove(this);
	}

	void OnEnable()
	{
		_slider.fillAmount = 0;
	}

	void LoadingStart()
	{
		StartCoroutine(IELoad(loadSceneName)); 
	}

	void LoadingEnded()
	{
		//when the loading ends this function is called by an animator event
	}

	public void Load(string sceneName)
	{
		loadSceneName = sceneName;
		_slider.fillAmount = 0;
		_anim.SetTrigger("Start");
	}

	IEnumerator IELoad(string sceneName)
	{
		loading = true;
		Level level = Game.data.Get(sceneName);
		AsyncOperation asyOp = level.LoadAsync();
		while (!asyOp.isDone)
		{
			// AsyncOperation.progress stops at 0.9 while scene activation is pending, so the fill
			// is set to 1 after the loop.
			_slider.fillAmount = asyOp.progress;
			yield return null;
		}
		_slider.fillAmount = 1;
		loading = false;
		_anim.SetTrigger("Ended");
	}
}
