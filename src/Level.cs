/*
 * A serializable scene entry holding a scene name and its music. It wraps SceneManager to load the
 * scene by that name, alone or additively and synchronously or asynchronously, and to unload it or
 * make it the active scene. _index is not serialized and changes only through Set(int).
 */
using UnityEngine.SceneManagement;
using UnityEngine;

[System.Serializable]
public class Level
{
    [SerializeField]
    private string _name;
    [SerializeField]
    private AudioClip _music;
    private int _index;

    public string name { get { return _name; } }
    public AudioClip music { get { return _music; } }
    public int index { get { return _index; } }

    public void Load()
    {
        // Single mode first unloads every scene that is currently loaded.
        SceneManager.LoadScene(name, LoadSceneMode.Single);
    }

    public AsyncOperation LoadAsync()
    {
        return SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
    }

    public void LoadAdditive()
    {
        SceneManager.LoadScene(name, LoadSceneMode.Additive);
    }

    public AsyncOperation LoadAsyncAdditive()
    {
        return SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
    }

    public AsyncOperation Unload()
    {
        return SceneManager.UnloadSceneAsync(name);
    }

    public void SetActive()
    {
        // GetSceneByName finds only a scene that is already loaded, so this needs a completed
        // load.
        Scene scene = SceneManager.GetSceneByName(name);
        SceneManager.SetActiveScene(scene);
    }

    public void Set()
    {
    }

    public void Set(int index)
    {
        _index = index;
    }
}
