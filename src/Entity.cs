/*
 * Holds health and life state for a game object and tells listeners about it through the onHit and
 * onKilled delegates. Hit and Kill move the entity to dead only once, and Initialize, which runs
 * on every OnEnable, restores full health and life. Visible casts a ray from the sight transform
 * to test line of sight.
 */
using UnityEngine;
using UnityEngine.AI;

public class Entity : MonoBehaviour
{
    [Header("Entity")]
    [SerializeField] protected bool _alive;
    [SerializeField] protected bool _dead;
    [SerializeField] protected float _health;
    [SerializeField] protected float _maxHealth;

    [Header("Sight")]
    [SerializeField] protected float _sightDistance;
    [SerializeField] protected Transform _sight;
    [SerializeField] protected LayerMask _sightMask;

    public delegate void OnHit();
    public OnHit onHit;

    public delegate void OnKilled();
    public OnKilled onKilled;

    public bool dead { get { return _dead; } }
    public float health { get { return _health; } }
    /// <summary>
    /// Hit floors health at 0 and AddHealth caps it at _maxHealth, so the result stays between 0
    /// and 1; for example, 25 of 100 gives 0.25. A _maxHealth of 0 gives a non-finite value.
    /// </summary>
    public float healthNormilized { get { return (_health / _maxHealth); } }
    public float maxHealth { get { return _maxHealth; } }
    public Transform sight { get { return _sight; } }

    private void OnEnable()
    {
        // Re-enabling the object revives it with full health.
        Initialize();
    }

    public void Initialize()
    {
        _health = _maxHealth;
        _alive = true;
        _dead = false;
    }

    public void Hit(float damage)
    {
        // Health floors at 0, so 10 health taking 30 damage gives 0, not -20.
        _health = Mathf.Max(0, _health - damage);
        _alive = (_health > 0);

        // onHit fires on every hit, including hits after death.
        if (onHit != null)
            onHit();

        if (_alive)
            return;

        // _dead is set before onKilled, so a handler that hits again does not kill twice.
        if (_dead)
            return;

        _dead = true;

        if (onKilled != null)
            onKilled();
    }

    public void Kill()
    {
        // Health is zeroed on every call, but onKilled fires only on the first transition to dead.
        _health = 0;
        _alive = false;

        if (_dead)
            return;

        _dead = true;

        if (onKilled != null)
            onKilled();
    }

    public void AddHealth(float amount)
    {
        // A dead entity can't be healed; only Initialize revives it.
        if (dead)
            return;

        _health = Mathf.Min(_health + amount, _maxHealth);
    }

    public bool Visible(Vector3 target, out RaycastHit hit)
    {
        Vector3 dir = (target - _sight.position).normalized;
        Ray ray = new Ray(_sight.position, dir);

        // Returns true for anything on _sightMask within _sightDistance along that direction,
        // which need not be the target itself; hit holds what was struck.
        return Physics.Raycast(ray, out hit, _sightDistance, _sightMask);
    }

    public bool Visible<T>(Vector3 target) where T : Component
    {
        Vector3 dir = (target - _sight.position).normalized;
        Ray ray = new Ray(_sight.position, dir);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, _sightDistance, _sightMask))
        {
            // The component converts to bool through Unity's object test, so this is true only
            // when the first collider struck carries a T.
            return hit.collider.GetComponent<T>();
        }

        return false;
    }
}
