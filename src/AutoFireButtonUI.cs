/*
 * Turns a UI touch area into an auto-aim fire control. Pointer events set down, and each Update
 * copies it to Game.rightInput; while it is held, Update searches EnemyManager's child Enemy
 * components for a target, turns the player toward it and fires. A detached sprite marks the
 * state: it fades in with one of two colors while held and eases toward the target or the player,
 * with its position set in LateUpdate. Player and EnemyManager are fetched from the Game registry
 * in Start, so both must be registered by then.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AutoFireButtonUI : MonoBehaviour,
IPointerDownHandler,
IPointerUpHandler,
IPointerEnterHandler,
IPointerExitHandler
{
    private bool _down;
    private Player player;
    private EnemyManager enemyManager;

    [SerializeField] private float _distance;
    private Enemy target { get; set; }
    [SerializeField] private SpriteRenderer _sprite;
    [SerializeField] private Color _colorNoTarget;
    [SerializeField] private Color _colorTarget;
    private Enemy[] _enemies;

    public RectTransform rt { get { return transform as RectTransform; } }
    public bool down { get; protected set; }
    private void Start()
    {
        // Detaching the sprite puts it in world space, so the Lerps below move it freely instead
        // of carrying it with this UI element.
        _sprite.transform.SetParent(null);
        player = Game.Get<Player>();
        enemyManager = Game.Get<EnemyManager>();
    }
    private void Update()
    {
        Game.rightInput = down;
        if(down)
        {
            FindTarget();
            if(target)
            {
                player.Slerp(target.position, player.speed);
                player.Fire();
            }
        }
        SetSpriteColor();
        SetSpriteScale();
    }

    private void LateUpdate()
    {
        SetSpritePosition();
    }

    private void FindTarget()
    {
        _enemies = enemyManager.GetComponentsInChildren<Enemy>();
        for (int i = 0; i < _enemies.Length; i++)
        {
            // Each enemy that passes the test overwrites target, so the last match in child order
            // wins; if none matches, the earlier target is kept.
            if(player.SqrMagLess(_enemies[i].position, _distance))
            {
                target = _enemies[i];
            }
        }
        if(target && !target.activeInHierarchy)
        {
            target = null;
        }
        if(_enemies.Length == 0)
        {
            target = null;
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        down = true;
    }

    public void OnPointerExit(PointerEventData data)
    {
        down = false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        down = true;
    }

    public void OnPointerUp(PointerEventData data)
    {
        down = false;
    }

    private void SetSpriteColor()
    {
        Color c = target ? _colorTarget : _colorNoTarget;
        _sprite.MoveColor(down ? c : Color.clear, Time.deltaTime * 3.0f);
    }

    private void SetSpritePosition()
    {
        Vector3 p = target ? target.position : player.position;
        _sprite.transform.position = Vector3.Lerp(_sprite.transform.position, p, Time.deltaTime * 10.0f);
    }
    private void SetSpriteScale()
    {
        float f = target ? _distance * 0.1f : _distance * 0.5f;
        _sprite.transform.localScale = Vector3.Lerp(_sprite.transform.localScale, Vector3.one * f, Time.deltaTime * 10.0f);
    }
}
