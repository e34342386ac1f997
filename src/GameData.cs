/*
 * A ScriptableObject asset that lists menu and level entries and weapons, plus menu and
 * player-material colors. It registers with Game while enabled, which is how Game.data finds it.
 * Set numbers each menu and level by its array index, and Initialize resets saved progress through
 * Data so that only level 0 and the first weapon are unlocked. The lookups match Level entries by
 * name. Two context-menu actions copy the current Menu's title and button styling and the player
 * materials' colors into the asset, and the Update methods write those values back.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;

[CreateAssetMenu(fileName = "GameData", menuName = "Tools/Game Data")]
public class GameData : ScriptableObject
{
    /// <summary>
    /// Menus and levels are separate lists, and the indices used by Set, GetNextLevel and
    /// GetLevelIndex are positions within each array.
    /// </summary>
    [SerializeField] private Level[] _menus;
    [SerializeField] private Level[] _levels;
    [SerializeField] private Weapon[] _weapons;
    [Header("Game Specific")]
    [SerializeField] private bool _applyMenuProperties;
    [SerializeField, FormerlySerializedAs("_title1")] private string _titleText1;
    [SerializeField] private Color _titleColor1;
    [SerializeField, FormerlySerializedAs("_titleShadow1")] private Color _titleShadowColor1;
    [Space]
    [SerializeField, FormerlySerializedAs("_title2")] private string _titleText2;
    [SerializeField] private Color _titleColor2;
    [SerializeField, FormerlySerializedAs("_titleShadow2")] private Color _titleShadowColor2;
    [Space]
    [SerializeField] private Color _buttonColor;
    [SerializeField] private Color _buttonShadow;
    [Space]
    [SerializeField] private bool _applyPlayerMatChanges;
    [SerializeField] private Material _playerDefaultMat;
    [SerializeField] private Color _playerDefaultColor;
    [SerializeField] private Material _playerGlassMat;
    [SerializeField] private Color _playerGlassColor;
    [SerializeField] private Material _playerMetalMat;
    [SerializeField] private Color _playerMetalColor;

    public int menusLength { get { return _menus.Length; } }
    public int levelsLength { get { return _levels.Length; } }
    public int weaponsLength { get { return _weapons.Length; } }

    public Level[] menus { get { return _menus; } }

    public Level[] levels { get { return _levels; } }
    public Weapon[] weapons { get { return _weapons; } }

    private void OnEnable()
    {
        Game.Add(this);
    }
    private void OnDisable()
    {
        Game.Remove(this);
    }

    public void Set()
    {
        for (int i = 0; i < _menus.Length; i++)
        {
            _menus[i].Set(i);
        }
        for (int i = 0; i < _levels.Length; i++)
        {
            _levels[i].Set(i);
        }
    }

    public void Initialize()
    {
        InitializeLevels();
        InitializeWeapons();
    }

    private void InitializeLevels()
    {
        for( int i = 0; i < _levels.Length; i++)
        {
            // Every level is locked first and then level 0 is unlocked, so exactly one level is
            // open after a reset; even with an empty array, the call for index 0 still runs.
            Data.SetLevel(i, false);
        }
        Data.SetLevel(0, true);
    }

    private void InitializeWeapons()
    {
        // Null or empty weapons return early, which keeps the _weapons[0] access below in range.
        if(_weapons == null || _weapons.Length == 0)
        {
            return;
        }
        for( int i = 0; i < _weapons.Length; i++)
        {
            // Weapons are stored through Data by their asset name rather than by index.
            Data.SetWeapon(_weapons[i].name, false);
        }
        Data.SetWeapon(_weapons[0].name, true);
    }

    public Level Get(string name)
    {
        // Menus are searched before levels, so a menu and a level with the same name resolve to
        // the menu.
        Level l = GetMenu(name);
        if(l != null)
        {
            return l;
        }
        return GetLevel(name);
    }

    public Level GetMenu(string menuName)
    {
        for (int i = 0; i < _menus.Length; i++)
        {
            if (_menus[i].name == menuName)
            {
                return _menus[i];
            }
        }
        return null;
    }

    public Level GetLevel(string levelName)
    {
        for (int i = 0; i < _levels.Length; i++)
        {
            if (_levels[i].name == levelName)
            {
                return _levels[i];
            }
        }
        return null;
    }

    public int GetNextLevel(string currentLevelName)
    {
        int nextlevel = -1;
        for ( int i = 0; i < _levels.Length; i++)
        {
            if(_levels[i].name == currentLevelName)
            {
                // With three levels, finding the name at index 2 gives 3; that exceeds 2 and
                // becomes -1. So -1 means either the last level or an unknown name.
                nextlevel = i + 1;
                break;
            }
        }
        if(nextlevel > _levels.Length - 1)
        {
            nextlevel = -1;
        }
        return nextlevel;
    }

    public Level activeLevel
    {
        get
        {
            // Matches the loaded scene's name against the entries, so Level names must equal scene
            // names for this to find anything; menus are checked first and null means no entry.
            string scene = SceneManager.GetActiveScene().name;
            for (int i = 0; i < _menus.Length; i++)
            {
                if (_menus[i].name == scene)
                {
                    return _menus[i];
                }
            }
            for (int i = 0; i < _levels.Length; i++)
            {
                if (_levels[i].name == scene)
                {
                    return _levels[i];
                }
            }
            return null;
        }
    }

    public int GetLevelIndex(string levelName)
    {
        for (int i = 0; i < _levels.Length; i++)
        {
            if (_levels[i].name == levelName)
            {
                return i;
            }
        }
        return -1;
    }

    [ContextMenu("Initialize Menu Properties")]
    private void InitializeMenuProperties()
    {
        // Works on the first Menu found in the open scene; when there is none, nothing is
        // captured.
        Menu m = FindObjectOfType<Menu>();
        if(null == m)
        {
            return;
        }
        // Only button1 is read here, while UpdateMenuProperties applies the same button colors to
        // button2 as well.
        _titleText1 = m.title1.text;
        _titleColor1 = m.title1.color;
        _titleShadowColor1 = m.titleShadow1.effectColor;
        _titleText2 = m.title2.text;
        _titleColor2 = m.title2.color;
        _titleShadowColor2 = m.titleShadow2.effectColor;
        _buttonColor = m.button1.color;
        _buttonShadow = m.buttonShadow1.effectColor;
    }

    public void UpdateMenuProperties()
    {
        Menu m = FindObjectOfType<Menu>();
        if (null == m)
        {
            return;
        }
        // Each part is checked before use, so a Menu with some parts unassigned is updated partly
        // rather than throwing.
        if (m.title1)
        {
            m.title1.text = _titleText1;
        }
        if (m.title1)
        {
            m.title1.color = _titleColor1;
        }
        if (m.titleShadow1)
        {
            m.titleShadow1.effectColor = _titleShadowColor1;
        }
        if (m.title2)
        {
            m.title2.text = _titleText2;
        }
        if (m.title2)
        {
            m.title2.color = _titleColor2;
        }
        if (m.titleShadow2)
        {
            m.titleShadow2.effectColor = _titleShadowColor2;
        }
        if (m.button1)
        {
            m.button1.color = _buttonColor;
        }
        if (m.buttonShadow1)
        {
            m.buttonShadow1.effectColor = _buttonShadow;
        }
        if (m.button2)
        {
            m.button2.color = _buttonColor;
        }
        if (m.buttonShadow2)
        {
            m.buttonShadow2.effectColor = _buttonShadow;
        }
    }

    [ContextMenu("Initialize Player Materials")]
    private void InitializePlayerMaterials()
    {
        // Unlike UpdatePlayerMats, these reads have no null check, so every material must be
        // assigned before this action is run.
        _playerDefaultColor = _playerDefaultMat.color;
        _playerGlassColor = _playerGlassMat.color;
        _playerMetalColor = _playerMetalMat.color;
    }

    public void UpdatePlayerMats()
    {
        if(_playerDefaultMat)
        {
            // Setting a material asset's color changes it for every renderer that shares the
            // material.
            _playerDefaultMat.color = _playerDefaultColor;
        }
        if(_playerGlassMat)
        {
            _playerGlassMat.color = _playerGlassColor;
        }
        if(_playerMetalMat)
        {
            _playerMetalMat.color = _playerMetalColor;
        }
    }
}
