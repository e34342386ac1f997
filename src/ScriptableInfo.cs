/*
 * An asset holding an Info. Each edit runs OnValidate, which reloads the text from the attached
 * TextAsset if there is one and splits it again, so Get and GetObject work on the current lines.
 * Without an asset, the text typed into the Info is split as it is.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewScriptableInfo", menuName = "Scriptable Info")]
public class ScriptableInfo : ScriptableObject
{
    [SerializeField]
    private Info _info;

    public Info info
    {
        get
        {
            return _info;
        }
    }

    private void OnValidate()
    {
        Initialize();
    }

    public void CreateFromTextAsset()
    {
        if (!_info.asset)
            return;

        _info.CreateFromTextAsset();
    }

    public void Initialize()
    {
        CreateFromTextAsset();
        _info.Initialize();
    }

    public T Get<T>(string tag)
    {
        return _info.Get<T>(tag);
    }

    public Info GetObject(string tag)
    {
        return _info.GetObject(tag);
    }

    public Info GetObject<T>(string tag, T value)
    {
        // The value goes through ToString, so GetObject("enemy", 2) matches the line "enemy:2".
        return _info.GetObject(tag, value.ToString());
    }
}
