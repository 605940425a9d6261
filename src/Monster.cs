/*
 * Runs one monster's state machine each frame. It wanders to random spawn points, creeps toward
 * the player once the player is seen or aggro is full, chases and strikes at full aggro, and is
 * defeated when aggro drains to zero. Aggro rises while the monster identifies the player or the
 * player looks at it, and falls only while the player stands still during the chase. Each Enter
 * state sets speeds for one frame before handing over to its Update state. The manager activates
 * the monster through Spawn and is told of its defeat.
 */
using UnityEngine;
using UnityEngine.AI;

public class Monster : EntityTransform
{
    public enum State
    {
        WanderEnter,
        WanderUpdate,
        IdEnter,
        IdUpdate,
        AggroEnter,
        AggroUpdate,
        Attack,
        Defeted
    }

    float timer;
    Player player;
    MonsterManager manager;

    [Header("Main")]
    [SerializeField] float _idSpeed; public float wanderSpeed { get { return playerSpeed * 0.5f; } }
    [SerializeField] Transform _eyePoint; public float idSpeed { get { return playerSpeed * 0.1f; } }
    [SerializeField] NavMeshAgent _nav;
    [SerializeField] ParticleSystem _particles; public float aggroSpeed { get { return playerSpeed * 0.9f; } }
    [SerializeField] AudioClip _clip;
    [SerializeField] Animator _animator;

    [Header("Attack State")]
    [SerializeField] float _attack;
    [SerializeField] float _attackTime;

    [Header("Debug Only")]
    [SerializeField] State _state;
    [SerializeField] float _aggro;

    AudioPoint audio;
    Transform wanderPoint;
    float visionDistance = 50.0f;

    float speed
    {
        get { return _nav.speed; }
        set { _nav.speed = value; }
    }
    public float playerSpeed
    {
        get { return (player.speed.x + player.speed.z) / 2.0f; }
    }

    void Start()
    {
        player = Game.Get<Player>();
        manager = Game.Get<MonsterManager>();
        // Reparented under the manager so the smoke still shows after this monster is deactivated.
        _particles.transform.SetParent(manager.transform);
    }
    void OnEnable()
    {
        EmitSmoke();
        _aggro = 0.0f;
        _state = State.WanderEnter;
        audio = AudioSystem.PlaySound(position, _clip);
    }
    void Update()
    {
        if (null == player)
        {
            return;
        }

        switch (_state)
        {
            case State.WanderEnter:
                StartWander();
                break;

            case State.WanderUpdate:
                UpdateWander();
                break;

            case State.IdEnter:
                StartID();
                break;

            case State.IdUpdate:
                UpdateID();
                break;

            case State.AggroEnter:
                StartAggro();
                break;

            case State.AggroUpdate:
                UpdateAggro();
                break;

            case State.Attack:
                Attack();
                break;

            case State.Defeted:
                Defeted();
                break;
        }
    }

    public void AddAggro(float stare)
    {
        // Clamping keeps aggro within 0 to 1, which lets the states test for exactly 1 and exactly
        // 0.
        _aggro = Mathf.Min(1.0f, _aggro + stare);
    }
    public void RemoveAggro(float notStare)
    {
        _aggro = Mathf.Max(0.0f, _aggro - notStare);
    }

    void EmitSmoke()
    {
        _particles.transform.position = position;
        _particles.Emit(50);
    }

    void StartWander()
    {
        speed = wanderSpeed;
        wanderPoint = manager.GetRandomPoint();
        _state = State.WanderUpdate;
    }
    void UpdateWander()
    {
        _animator.speed = wanderSpeed;
        _animator.SetBool("Walk", true);

        // The checks below run in order and the last one to pass sets the state, so the SqrMagLess
        // test on the wander point wins over spotting the player.
        _nav.SetDestination(wanderPoint.position);

        if (_aggro == 1)
        {
            _state = State.IdEnter;
        }
        if (Vision())
        {
            _state = State.IdEnter;
        }
        if (SqrMagLess(wanderPoint.position, 1.0f))
        {
            _state = State.WanderEnter;
        }
    }

    void StartID()
    {
        _nav.velocity = Vector3.zero;
        _nav.speed = idSpeed;
        _state = State.IdUpdate;
    }
    void UpdateID()
    {
        _animator.speed = idSpeed;
        _animator.SetBool("Walk", true);

        _nav.SetDestination(player.position);
        // With _idSpeed 0.5, aggro fills from 0 in 2 seconds. Losing sight goes back to wandering
        // but keeps the aggro built so far.
        AddAggro(Time.deltaTime * _idSpeed);
        Slerp(player.position, 20.0f);

        if (_aggro == 1)
        {
            _state = State.AggroEnter;
        }
        if (!Vision())
        {
            _state = State.WanderEnter;
        }
    }

    void StartAggro()
    {
        speed = aggroSpeed;
        timer = _attackTime;
        _state = State.AggroUpdate;
    }
    void UpdateAggro()
    {
        Slerp(player.position, 20.0f);

        if (SqrMagGreater(player.position, 1.0f))
        {
            _animator.speed = aggroSpeed;
            _animator.SetBool("Walk", true);

            _nav.SetDestination(player.position);
        }
        else
        {
            _animator.speed = 1;
            _animator.SetBool("Walk", false);

            _nav.velocity = Vector3.zero;
        }

        // The timer runs down only while SqrMagGreater with 1.5 fails; otherwise it refills, so an
        // attack needs the player nearby for the full _attackTime.
        timer = Mathf.Max(0.0f, timer - Time.deltaTime);
        if (SqrMagGreater(player.position, 1.5f))
        {
            timer = _attackTime;
        }
        else if (timer == 0.0f)
        {
            _state = State.Attack;
        }

        // Drain is a quarter of the gain rate, so _idSpeed 0.5 empties full aggro in 8 seconds.
        // The zero check comes last and overrides a pending attack.
        if (!player.moving)
        {
            float notStare = _idSpeed * 0.25f;
            RemoveAggro(Time.deltaTime * notStare);
        }
        if (_aggro == 0.0f)
        {
            _state = State.Defeted;
        }
    }

    void Attack()
    {
        player.Hit(_attack);
        _state = State.AggroEnter;
    }
    void Defeted()
    {
        audio.Stop();
        EmitSmoke();
        SetActive(false);
        manager.MonsterDefeted();
    }

    bool Vision()
    {
        // Casts flat from the eye point up to 50 units; the player counts as seen only when the
        // first collider hit has a Player component.
        Vector3 direction = (player.position - position).normalized;
        direction.y = 0.0f;
        Ray ray = new Ray(_eyePoint.position, direction);
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, visionDistance))
        {
            return false;
        }
        return hit.collider.GetComponent<Player>();
    }
    public void Watching()
    {
        AddAggro(Time.deltaTime * _idSpeed);
    }

    public void Spawn(Vector3 position)
    {
        this.position = position;
        // Warp moves the NavMeshAgent along with the transform. Activating afterwards lets
        // OnEnable start the smoke and sound at the new place.
        _nav.Warp(position);
        SetActive(true);
    }
}
