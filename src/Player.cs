/*
 * The player ship. It registers with Game, moves on the XZ plane through a CharacterController,
 * fires the weapon selected by Data.weapon and reports health, shield, experience and level to
 * GameplayUI. Persistent stats live in Data: Start copies max health and max shield into the two
 * Entity components, subscribes to their hit and kill events and pushes every value to the UI.
 * Experience from Exp or from pickups can trigger repeated level-ups. On death the ship bursts
 * into particles, deactivates and opens DeadUI a second later.
 */
using UnityEngine;
using DG.Tweening;

public class Player : EntityTransform
{
    public float speed { get { return _speed; } }

    private GameplayUI UI;
    private Camera cameraMain;

    [SerializeField] private Weapon[] _weapon;
    [SerializeField] private float _speed;

    [SerializeField] private Entity _entity;
    [SerializeField] private Entity _shield;
    [SerializeField] private CharacterController _controller;

    [SerializeField] private GameObject _autoFireObject;

    private void Awake()
    {
        Game.Add(this);
    }
    private void OnDestroy()
    {
        Game.Remove(this);
        _entity.onHit -= Hit;
        _entity.onKill -= Kill;
        _shield.onShieldHit -= ShieldHit;
    }
    private void Start()
    {
        UI = Game.Get<GameplayUI>();
        cameraMain = Game.Get<CameraMain>().component;

        _entity.maxHealth = Data.playerHealthMax;
        _shield.maxShield = Data.shieldMax;

        _entity.Initialize(UpdateHealthUI);
        _shield.Initialize(UpdateShieldUI);

        _entity.onHit += Hit;
        _entity.onKill += Kill;
        _shield.onShieldHit += ShieldHit;

        UpdateHealthUI();
        UpdateExpUI();
        UpdateShieldUI();
        UpdatePlayerLevelUI();
    }

    private void OnEnable()
    {
        // UI is null on the first enable, which runs before Start, so only later re-enables
        // refresh here.
        if(UI)
        {
            if(_entity)
            {
                _entity.Initialize(UpdateHealthUI);
            }

            UpdateHealthUI();
            UpdateExpUI();
            UpdateShieldUI();
            UpdatePlayerLevelUI();
        }
    }

    private void Update()
    {
        // The auto-fire control is shown only in AutoFire mode, and this is checked every frame.
        _autoFireObject.SetActive(Data.aimFireMode == AimFireMode.AutoFire);
    }

    private Vector3 MouseLook()
    {
        Ray ray = cameraMain.ScreenPointToRay(Input.mousePosition);
        Plane plane = new Plane(Vector3.up, new Vector3(0f, position.y, 0f));
        float rayDistance;
        // Intersects the mouse ray with a horizontal plane at the ship's height to get a world aim
        // point.
        plane.Raycast(ray, out rayDistance);
        return ray.GetPoint(rayDistance);
    }

    private void EndWave()
    {
        EnemyManager enemyManager = Game.Get<EnemyManager>();
        enemyManager.EndWave();
    }

    public void Fire()
    {
        _weapon[Data.weapon].Fire();
    }

    private void Hit()
    {
        UpdateHealthUI();
    }

    private void ShieldHit()
    {
        _shield.gameObject.SetActive(_shield.shield > 0.0f);
        UpdateShieldUI();
    }
    private void Kill()
    {
        Game.Get<FX>().DestroyEmit(30, position, _entity.colors);
        Game.Get<FX>().ExplosionPlay(position);

        gameObject.SetActive(false);

        Invoke("OpenDeadUI", 1.0f);
    }

    private void OpenDeadUI()
    {
        Game.Get<DeadUI>().SetActive(true);
    }

    public void Move(Vector3 axis)
    {
        if( !activeInHierarchy )
        {
            return;
        }
        // Input y becomes z, so a 2D stick maps to ground-plane movement; the y reset after the
        // move pins the ship at height 0.
        axis.z = axis.y;
        axis.y = 0.0f;
        _controller.Move(axis * Time.deltaTime * speed);
        position = new Vector3(position.x, 0.0f, position.z);
    }

    private void Heal(float value)
    {
        _entity.Heal(value);
        UpdateHealthUI();
    }
    private void UpdateHealthUI()
    {
        UI.SetPlayerHealth(_entity.health, _entity.maxHealth);
    }

    private void UpdatePlayerLevelUI()
    {
        UI.SetPlayerLevel(Data.playerlevel);
    }

    public void Exp(float experience)
    {
        Data.experience += experience;
        // This is a loop rather than an if, so one large gain can raise several levels: with a max
        // of 100 and 250 gained, that is two level-ups with 50 left, if experienceMax stays the
        // same.
        while(Data.experience >= Data.experienceMax)
        {
            LevelUp();
        }
        UpdateExpUI();
    }

    private void UpdateExpUI()
    {
        UI.SetPlayerExp(Data.experience, Data.experienceMax);
    }

    private void UpdateShieldUI()
    {
        UI.SetShieldBar(_shield.shield, _shield.maxShield);
    }
    private void LevelUp()
    {
        // The excess carries over to the next level, and Max keeps it from going negative.
        Data.experience = Mathf.Max(0.0f,Data.experience - Data.experienceMax);
        Data.playerHealthMax += Data.healthMaxIncrement;
        _entity.maxHealth = Data.playerHealthMax;

        Data.shieldMax += Data.shieldMaxIncrement;
        _shield.maxShield = Data.shieldMax;

        Data.playerlevel++;
        UpdatePlayerLevelUI();
        UpdateHealthUI();
        UpdateShieldUI();

        SetWeapon();
        UI.PlayLevelup();
    }

    private void SetWeapon()
    {
        // Weapons unlock only at exactly levels 10, 25, 50 and 100, which set indices 1 to 4 of
        // the _weapon array, so firing at level 100 needs five entries.
        if (Data.playerlevel == 100)
        {
            Data.weapon = 4;
            UI.DisplayMessage("New Weapon Unlock");
            return;
        }
        if (Data.playerlevel == 50)
        {
            Data.weapon = 3;
            UI.DisplayMessage("New Weapon Unlock");
            return;
        }
        if (Data.playerlevel == 25)
        {
            Data.weapon = 2;
            UI.DisplayMessage("New Weapon Unlock");
            return;
        }
        if (Data.playerlevel == 10)
        {
            Data.weapon = 1;
            UI.DisplayMessage("New Weapon Unlock");
            return;
        }
    }

    public void PickupItem(ItemType type)
    {
        // Health pickups heal a tenth of max health, experience pickups give a tenth of the
        // current requirement, and shield pickups restore a full shield.
        switch(type)
        {
            case ItemType.Health:
            Heal(_entity.maxHealth * 0.1f);
            break;
            case ItemType.Experience:
            Exp(Data.experienceMax * 0.1f);
            break;
            case ItemType.Shield:
            Shield(_shield.maxShield);
            break;
        }
    }
    
    private void Shield(float value)
    {
        _shield.Shield(value);
        _shield.gameObject.SetActive(_shield.shield > 0.0f);
        UpdateShieldUI();
    }
}
