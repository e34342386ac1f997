/*
 * Scene bootstrap: Awake hands the GameData asset to Data and registers with Game, and Start plays
 * the music of the Level whose name matches the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScene : MonoBehaviour
{
    [SerializeField] private GameData _gameData;
    [SerializeField] private GameObject[] _spacecrafts;

    public GameObject[] spacecrafts { get { return _spacecrafts; } }

    private void Awake()
    {
        Data.Initialize(_gameData);
        Game.Add(this);
    }

    private void OnDestroy()
    {
        Game.Remove(this);
    }

    private void Start()
    {
        AudioSystem.PlayMusic(_gameData.activeLevel.music);
    }

    private void OnApplicationPause(bool pause)
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
