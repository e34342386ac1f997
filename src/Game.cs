/*
 * A static registry of Unity objects. Components and assets Add themselves on awake or enable and
 * Remove themselves on teardown, and other code looks them up by type with Get or Exists. It also
 * maps pause onto Time.timeScale and caches the GameData lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Game
{
    /// <summary>
    /// Add ignores duplicates, so each object appears at most once, and lookups scan in insertion
    /// order.
    /// </summary>
    private static List<UnityEngine.Object> _elements = new List<UnityEngine.Object>();
    public static bool pause
    {
        get
        {
            return Time.timeScale == 0;
        }
        set
        {
            // Unpausing always sets the scale to 1, so any other time scale set before the pause
            // is not restored.
            Time.timeScale = value ? 0 : 1;
        }
    }

    public static void Add(UnityEngine.Object value)
    {
        if(_elements.Contains(value))
        {
            return;
        }
        _elements.Add(value);
    }

    public static void Remove(UnityEngine.Object value)
    {
        _elements.Remove(value);
    }

    public static bool Exists<T>()  where T : UnityEngine.Object
    {
        UnityEngine.Object obj = null;
        for ( int i = 0; i < _elements.Count; i++)
        {
            obj = _elements[i];
            if( obj is T )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The first registered object that is a T, or null when none is registered.
    /// </summary>
    public static T Get<T>() where T : UnityEngine.Object
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            if (_elements[i] is T)
            {
                return (T)_elements[i];
            }
        }
        return null;
    }

    private static GameData _data;
    public static GameData data
    {
        get
        {
            // Unity's null check treats a destroyed asset as false, so an unset or destroyed cache
            // is fetched again from the registry; a null result is retried on the next call.
            if(_data)
            {
                return _data;
            }
            _data = Get<GameData>();
            return _data;
        }
    }
    public static bool rightInput;
}
