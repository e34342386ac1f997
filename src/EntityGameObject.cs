using UnityEngine;

// wraps the GameObject class and defines functions related to the GameObject
// USAGE: Inherit from this instead of GameObject class, since that derived the MonoBehavior class already
public class EntityGameObject : MonoBehaviour
{
    /// <summary>
    /// Active flag of this object alone, ignoring its parents.
    /// </summary>
    public bool activeSelf
    {
        get { return gameObject.activeSelf; }
    }
    /// <summary>
    /// True only when this object and all its parents are active.
    /// </summary>
    public bool activeInHierarchy
    {
        get { return gameObject.activeInHierarchy; }
    }
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
