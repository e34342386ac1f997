/*
 * Context-menu checks for Info that log their results to the console. Find logs a title line's own
 * value and each listed property on that line. FindDataTypes reads one property for each supported
 * type. TestObjects splits _objectParent into "enemy" objects and logs their fields. Every method
 * calls Initialize first, because lookups read the lines it builds and GetObjects starts scanning
 * from the index it resets. The split objects are stored in the serialized _objects field, so they
 * also show in the inspector.
 */
using UnityEngine;

public class InfoTest : MonoBehaviour
{
    [SerializeField]
    private string _title;
    [SerializeField]
    private string[] _properties;

    [Header("Data Types")]
    [SerializeField]
    private string _intTag;
    [SerializeField]
    private string _floatTag;
    [SerializeField]
    private string _boolTag;
    [SerializeField]
    private string _charTag;
    
    [SerializeField]
    private Info[] _objects;

    [Header("Main")]
    [SerializeField]
    private Info _info = new Info();

    [Header("Objects")]
    [SerializeField]
    private Info _objectParent = new Info();

    [ContextMenu("Find")]
    public void Find()
    {
        _info.Initialize();
        // Using the same tag for the line and the property returns the line's own value, e.g.
        // "ship:alpha speed:3" with title "ship" gives "alpha".
        string name = _info.Get<string>(_title);
        Debug.LogFormat("Title: {0}", name);

        for (int i = 0;i < _properties.Length;i++)
        {
            Debug.LogFormat("Property: {0}", _info.Get<string>(_title, _properties[i]));
        }
    }

    [ContextMenu("Find Data Types")]
    public void FindDataTypes()
    {
        _info.Initialize();
        string name = _info.Get<string>(_title);
        Debug.LogFormat("Title: {0}", name);

        Debug.LogFormat("Int Value: {0}", _info.Get<int>(_title, _intTag));
        Debug.LogFormat("Float Value: {0}", _info.Get<float>(_title, _floatTag));
        Debug.LogFormat("Bool Value: {0}", _info.Get<bool>(_title, _boolTag));
        Debug.LogFormat("Char Value: {0}", _info.Get<char>(_title, _charTag));
    }

    [ContextMenu("Test Objects")]
    public void TestObjects()
    {
        _objectParent.Initialize();
        _objects = _objectParent.GetObjects("enemy");

        for (int i = 0; i < _objects.Length; i++)
        {
            Debug.LogFormat("<b>Enemy:{0}</b>", _objects[i].Get<int>("enemy"));
            Debug.LogFormat("speed:{0}", _objects[i].Get<float>("speed"));
            Debug.LogFormat("angularSpeed:{0}", _objects[i].Get<float>("angularSpeed"));
            // Reads the weapon line's own value, while the next two calls read other tokens on
            // that same line, e.g. "weapon:1 fireRate:0.2 emit:5".
            Debug.LogFormat("weapon:{0}", _objects[i].Get<int>("weapon", "weapon"));
            Debug.LogFormat("fireRate:{0}", _objects[i].Get<float>("weapon", "fireRate"));
            Debug.LogFormat("emit:{0}", _objects[i].Get<int>("weapon", "emit"));
        }
    }
}
