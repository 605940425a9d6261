/*
 * Runs the first-person player. Each frame it moves and looks from input, which StartControls
 * forces to the mobile joysticks. It casts from the camera to switch keys on and to raise aggro on
 * a watched monster, regenerates health after a pause since the last hit, and flickers the light
 * based on a distance test against the active monster. Health is shown by fading in a HUD image,
 * and at zero an ad plays and the death panel opens. MainPanel, CameraMain and MonsterManager must
 * be registered with Game before its Start and Update use them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class Player : EntityCharacterController
{
    float timer;

    MainPanel main;

    ButtonUI action;
    Joystick joystickLeft;
    Joystick joystickRight;
    Image hud;
    CameraMain cameraMain;

    [Header("Player")]
    [SerializeField] MouseLook _mouseLook = new MouseLook(); public bool moving { get; protected set; }
    [SerializeField] float _health;
    [SerializeField] Light _light;
    [SerializeField] LayerMask _hitMask;

    [Header("Camera")]
    [SerializeField] Transform head;
    [SerializeField] Sway headhbob = new Sway();

    bool flickering;
    Coroutine flicker;

    MonsterManager monsterManager;

    float actionDistance { get { return 4.0f; } }
    float autoHealTime = 5.0f;
    float maxHealth = 100.0f;

    void Awake()
    {
        Game.Add(this);
    }
    void OnDestroy()
    {
        Game.Remove(this);
    }
    void OnEnable()
    {
        UpdateSensitivity();
    }
    void Start()
    {
        InitializeHUD();
        StartControls();
        UpdateHUD();
    }
    void Update()
    {
        UpdateControls();
        Vision();
        AutoHeal();
        Flicker();
    }

    void AutoHeal()
    {
        timer = Mathf.Max(0.0f, timer - Time.deltaTime);
        if (timer > 0.0f)
        {
            return;
        }

        // After autoHealTime seconds without a hit, health rises one point per second toward 100.
        _health = Mathf.MoveTowards(_health, maxHealth, Time.deltaTime);
        UpdateHUD();
    }

    public void Hit(float force)
    {
        timer = autoHealTime;
        // Health is clamped at zero, and each hit that leaves it there shows the ad and opens the
        // death panel.
        _health = Mathf.Max(0.0f, _health - force);
        UpdateHUD();
        
        if (_health > 0)
        {
            return;
        }

        Advertisement.Show("rewardedVideo");
        Game.Get<DeathPanel>().SetActive(true);
    }

    void InitializeHUD()
    {
        main = Game.Get<MainPanel>();
        hud = main.hud;
    }
    void UpdateHUD()
    {
        Color color = hud.color;
        // Alpha is one minus the health fraction: 100 health gives 0, and 25 gives 0.75.
        color.a = Mathf.Lerp(1, 0, _health / maxHealth);
        hud.color = color;
    }

    void StartControls()
    {
        // Set to Mobile and saved before the checks below, so the action button and both joysticks
        // are shown.
        Data.controls = Controls.Mobile;
        
        main = Game.Get<MainPanel>();
        
        action = main.action;
        
        joystickLeft = main.joystickLeft;
        joystickRight = main.joystickRight;

        action.gameObject.SetActive(Data.controls == Controls.Mobile);
        joystickLeft.gameObject.SetActive(Data.controls == Controls.Mobile);
        joystickRight.gameObject.SetActive(Data.controls == Controls.Mobile);

        cameraMain = Game.Get<CameraMain>();
        _mouseLook.Initialize(transform, cameraMain.transform);
    }
    void UpdateControls()
    {
        switch (Data.controls)
        {
            case Controls.Standalone:
                Standalone();
                break;
            case Controls.Mobile:
                Mobile();
                break;
        }
    }

    void Standalone()
    {
        Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        direction = transform.TransformDirection(direction);
        // Monster drains aggro only while this is false.
        moving = direction != Vector3.zero;

        Move(direction.x, direction.z);

        headhbob.Update(head, direction.x, direction.z);

        float axisX = Input.GetAxis("Mouse X");
        float axisY = Input.GetAxis("Mouse Y");
        _mouseLook.LookRotation(transform, cameraMain.transform, axisX, axisY);
        Action(Input.GetKeyDown(KeyCode.E));
    }
    void Mobile()
    {
        Vector3 direction = transform.TransformDirection(joystickLeft.axis);
        Move(direction.x, direction.z);
        moving = direction != Vector3.zero;
        headhbob.Update(head, direction.x, direction.z);

        float axisX = joystickRight.axis.x;
        float axisY = joystickRight.axis.y;
        _mouseLook.LookRotation(transform, cameraMain.transform, axisX, axisY);
        Action(action.press);
    }

    QueryTriggerInteraction ignore { get { return QueryTriggerInteraction.Ignore; } }
    void Action(bool input)
    {
        if (!input)
        {
            return;
        }

        // Only _hitMask colliders within 4 units count, and triggers are skipped. Any hit raises
        // dust, but only an ObjectKey is switched on.
        Ray ray = new Ray(cameraMain.position, cameraMain.transform.forward);
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, actionDistance, _hitMask, ignore))
        {
            return;
        }
        Game.Get<FX>().Dust(hit.point, 5);

        ObjectKey key = hit.collider.GetComponent<ObjectKey>();
        if (null == key)
        {
            return;
        }
        key.TurnOn();
    }

    void Vision()
    {
        Ray ray = new Ray(cameraMain.position, cameraMain.transform.forward);
        RaycastHit hit;

        // With no mask, the first collider of any layer within 4 units must be the monster for it
        // to gain aggro.
        if (!Physics.Raycast(ray, out hit, 4.0f))
        {
            return;
        }
        Monster monster = hit.collider.GetComponent<Monster>();

        if (null == monster)
        {
            return;
        }

        monster.Watching();
    }

    public void UpdateSensitivity()
    {
        _mouseLook.XSensitivity = Data.sensitivityX;
        _mouseLook.YSensitivity = Data.sensitivityY;
    }

    void Flicker()
    {
        if (flickering)
        {
            return;
        }
        if (null == monsterManager)
        {
            monsterManager = Game.Get<MonsterManager>();
        }
        if (null == monsterManager.monster)
        {
            return;
        }
        // A new flicker starts only when none is running and this distance test fails, so it
        // repeats as soon as the last one ends.
        if (SqrMagGreater(monsterManager.monster.position, 2.0f))
        {
            return;
        }

        if (flicker != null)
        {
            StopCoroutine(flicker);
        }
        flicker = StartCoroutine(FlickerCoroutine());
    }
    IEnumerator FlickerCoroutine()
    {
        flickering = true;
        // Toggles 1 to 7 times, since the integer Range excludes 8, with gaps of 0.1 to 0.25
        // seconds. It then forces the light on, so an odd count cannot leave it off.
        int count = Random.Range(1, 8);
        for (int i = 0; i < count; i++)
        {
            _light.enabled = !_light.enabled;
            yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));
        }
        _light.enabled = true;
        flickering = false;
    }
}
