/*
 * A pool of copies of _original kept as children. Awake creates _amount inactive copies, and Get
 * hands out the first inactive child, moved to the requested position and switched on. When every
 * child is active, Get instantiates one more, so the pool grows instead of failing. A child
 * becomes available again simply by being deactivated.
 */
using UnityEngine;

public class Pool : EntityTransform
{
    [SerializeField]
    private int _amount;
    [SerializeField]
    private GameObject _original;

    private void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        GameObject gameObject = null;
        for (int i = 0; i < _amount; i++)
        {
            gameObject = Instantiate(_original, transform);
            gameObject.SetActive(false);
        }
    }

    public T Get<T>(Vector3 position) where T : Component
    {
        // GetComponent returns null if the handed-out object has no T.
        return Get(position).GetComponent<T>();
    }

    public GameObject Get(Vector3 position)
    {
        Transform trans = null;
        for (int i = 0; i < childCount; i++)
        {
            trans = GetChild(i);
            if (trans.gameObject.activeInHierarchy)
                continue;

            // The position is set before activation, so code running in OnEnable already sees the
            // new place.
            trans.position = position;
            trans.gameObject.SetActive(true);
            return trans.gameObject;
        }

        trans = Instantiate(_original, transform).transform;
        trans.position = position;
        trans.gameObject.SetActive(true);
        return trans.gameObject;
    }
}
