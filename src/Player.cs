/*
 * Drives the player each frame: it applies gravity and the Space-key jump through
 * Controller2D.Move, tilts the PlayerImage sprite with vertical speed, and runs three unlockable
 * skills on D, F and G, which are usable only while RewardManager's flags allow them. Each skill
 * sets its cooldown to 1. IconControl hands those cooldowns to SkillIcon every frame; SkillIcon
 * counts them down and shows the skill's icon once it reaches zero. Rising to y 1.66 or above
 * marks the player dead; while dead, Death gives one upward kick and an optional spin, and R
 * reloads the Start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 玩家脚本
/// </summary>
[RequireComponent(typeof(Controller2D))]
public class Player : MonoBehaviour
{
    #region 变量脚本

    /// <summary>
    /// 物体渲染Transform
    /// </summary>
    private Transform m_Transform;
    /// <summary>
    /// 子弹父对象
    /// </summary>
    private Transform m_BulletParent;

    /// <summary>
    /// Taken from this GameObject in Awake; the jump sound and all three skill sounds play through
    /// it with PlayOneShot, so they can overlap.
    /// </summary>
    private AudioSource m_AudioSource;

    private AudioClip JumpSound;
    private AudioClip AttackSound;
    private AudioClip PretectiveCoverSound;
    private AudioClip SprintSound;
    /// <summary>
    /// 用于跳跃转向的组件
    /// </summary>
    private GameObject m_PlayerImage;
    /// <summary>
    /// Shield object, found by name in Awake and then hidden; Defense shows it, and Update hides it
    /// again once protectiveCoverColding runs out.
    /// </summary>
    private GameObject m_ProtectiveCover;

    /// <summary>
    /// Bullet prefab loaded from Resources; Attack instantiates it under BulletManager.
    /// </summary>
    private GameObject m_Bullet;
    /// <summary>
    /// C#定义的二维控制器
    /// </summary>
    private Controller2D controller;

    #region 死亡

    /// <summary>
    /// 转向速度
    /// </summary>
    [SerializeField]
    private float rotateSpeed;
    /// <summary>
    /// 死亡转向
    /// </summary>
    private bool deathRotate;
    /// <summary>
    /// 是否死亡
    /// </summary>
    private bool isDeath;

    #endregion

    #region 技能

    /// <summary>
    /// Skill cooldowns: each is set to 1 when its skill fires and is counted down by SkillIcon
    /// through IconControl; a skill can fire again only at 0 or below.
    /// </summary>
    private float attackColding;
    private float defenseColding;
    private float sprintColding;
    /// <summary>
    /// Remaining sprint boost: Sprint sets it to 1 and Update lowers it by 0.1 per frame, so the
    /// boost lasts about ten frames whatever the frame rate.
    /// </summary>
    private float sprintTime;
    /// <summary>
    /// Shield display time: set to 1 on activation and drained at 0.5 per second, so the shield
    /// stays up about two seconds.
    /// </summary>
    private float protectiveCoverColding;
    #endregion

    #region 跳跃变量

    /// <summary>
    /// Velocity in world units per second; only y is changed here, by the jump impulse and gravity,
    /// and the vector is scaled by deltaTime before Controller2D.Move.
    /// </summary>
    public Vector3 velocity;

    /// <summary>
    /// Together with timeToJumpApex this fixes gravity and jump speed in Start; changing either
    /// after Start has no effect.
    /// </summary>
    public float jumpHeight = 4;

    public float timeToJumpApex = 0.4f;
    /// <summary>
    /// 重力
    /// </summary>
    private float gravity;
    /// <summary>
    /// 跳跃的初速度
    /// </summary>
    private float jumpVelocity;
    private float velocityXSmoothing;
    #endregion

    #region 井的速度接口

    /// <summary>
    /// Filled only by Sprint, which is also the only place that makes sprintTime positive, so
    /// Update's speed restore never runs before this array is filled.
    /// </summary>
    private WellController[] wellControllers;
    #endregion
    /// <summary>
    /// 死亡计时
    /// </summary>
    int deathTime;
    /// <summary>
    /// Death spins the sprite by rotateSpeed each frame while this is true; Start and Reset clear
    /// it.
    /// </summary>
    public bool DeathRotate { get => deathRotate; set => deathRotate = value; }
    /// <summary>
    /// 死亡状态
    /// </summary>
    public bool IsDeath { get => isDeath; set => isDeath = value; }
    #endregion


    #region 生命周期
    private void Awake()
    {
        m_Transform = gameObject.GetComponent<Transform>();
        // GameObject.Find returns only active objects, so the shield is looked up before the
        // SetActive(false) below, and the reference is kept for later SetActive calls.
        m_ProtectiveCover = GameObject.Find("ProtectiveCover");
        m_Bullet = Resources.Load<GameObject>("Bullet");
        JumpSound = Resources.Load<AudioClip>("Sound/Jump");
        AttackSound = Resources.Load<AudioClip>("Sound/Fire");
        PretectiveCoverSound = Resources.Load<AudioClip>("Sound/PretectiveCover");
        SprintSound = Resources.Load<AudioClip>("Sound/Sprint");
        m_AudioSource = gameObject.GetComponent<AudioSource>();
        m_ProtectiveCover.SetActive(false);

    }
    // Start is called before the first frame update
    void Start()
    {
        deathRotate = false;
        isDeath = false;
        attackColding = 0;
        defenseColding = 0;
        sprintColding = 0;
        sprintTime = 0;
        protectiveCoverColding = 0;
        controller = gameObject.GetComponent<Controller2D>();
        m_BulletParent = GameObject.Find("BulletManager").GetComponent<Transform>();

        // Kinematic jump: g = -2h/t² and v = |g|·t, so a jump reaches height h after time t. With
        // the defaults of h 4 and t 0.4, gravity is -50 and jumpVelocity is 20.
        gravity = -(2 * jumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        jumpVelocity = (Mathf.Abs(gravity) * timeToJumpApex);
        m_PlayerImage = GameObject.Find("PlayerImage");

    }

    // Update is called once per frame
    void Update()
    {
        IconControl();
        // Sprint countdown: positive values tick down, and once the subtraction takes it below
        // zero it is clamped to 0 and every collected well gets speed 0.7 back, ending the boost.
        if (sprintTime > 0)
        {
            sprintTime -= 0.1f;
            Debug.Log(sprintTime);
        }
        else if (sprintTime < 0)
        {
            sprintTime = 0;
            Debug.Log("**********************冲刺时间到");

            for (int i = 0; i < wellControllers.Length; i++)
            {
                wellControllers[i].Speed = .7f;
            }
        }
        #region 保护罩消失控制
        // While the timer is zero or less, the shield is deactivated on every frame.
        if (protectiveCoverColding > 0)
        {
            protectiveCoverColding -= Time.deltaTime * .5f;
        }
        else
        {
            m_ProtectiveCover.SetActive(false);
        }
        #endregion

        #region 跳跃相关代码
        #region 跳跃
        // Space sets vertical speed to jumpVelocity rather than adding to it, so every jump has
        // the same height whatever the fall speed; there is no ground check, so a jump also works
        // in midair.
        if (Input.GetKeyDown(KeyCode.Space) && !IsDeath)
        {
            m_AudioSource.PlayOneShot(JumpSound);
            velocity.y = jumpVelocity;
        }
        #endregion

        // Gravity and movement still run while dead, so the body keeps falling after Death's kick.
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);
        #endregion

        #region 跳跃转向
        JumpRotate();
        #endregion

        #region 死亡判定
        // Reaching y 1.66 or above counts as death; once it is set, only Reset clears it.
        if (m_Transform.position.y >= 1.66f)
        {
            isDeath = true;
        }
        #endregion

        #region 技能
        // Skills run after IconControl, so a cooldown set to 1 here reaches SkillIcon as exactly 1
        // on the next frame, which is when the icon is hidden.
        Attack();
        Defense();
        Sprint();
        #endregion
        #region 死亡控制
        if (IsDeath)
        {
            Death();
            #region 重玩
            RePlay();
            #endregion
        }
        #endregion

    }
    #endregion


    #region UIIcon控制部分
    /// <summary>
    /// Passes each unlocked skill's cooldown to SkillIcon by ref and also stores the return value,
    /// so both end up holding the same lowered value; cooldowns of skills not yet unlocked stay
    /// frozen.
    /// </summary>
    private void IconControl()
    {
        if (RewardManager.GetInstance().CanAttack)
        {
            attackColding = SkillIcon.GetInstance().AttackIconC(ref attackColding);
        }
        if (RewardManager.GetInstance().CanDefense)
        {
            defenseColding = SkillIcon.GetInstance().DefenseIconC(ref defenseColding);
        }
        if (RewardManager.GetInstance().CanSprint)
        {
            sprintColding = SkillIcon.GetInstance().SprintIconC(ref sprintColding);
        }

    }
    #endregion

    #region 各项技能模块

    public void Attack()
    {
        if (RewardManager.GetInstance().CanAttack)
        {
            if (Input.GetKeyDown(KeyCode.D) && attackColding <= 0)
            {
                m_AudioSource.PlayOneShot(AttackSound);
                Debug.Log("Attack");
                Instantiate(m_Bullet, new Vector3(m_Transform.position.x + .1f, m_Transform.position.y, 0), Quaternion.identity, m_BulletParent);
                attackColding = 1;
            }
        }


    }

    public void Defense()
    {
        if (RewardManager.GetInstance().CanDefense)
        {
            if (Input.GetKeyDown(KeyCode.F) && defenseColding <= 0)
            {
                m_AudioSource.PlayOneShot(PretectiveCoverSound);
                Debug.Log("Defense");
                m_ProtectiveCover.SetActive(true);
                protectiveCoverColding = 1;
                defenseColding = 1;
            }
        }


    }

    public void Sprint()
    {
        if (RewardManager.GetInstance().CanSprint)
        {
            if (Input.GetKeyDown(KeyCode.G) && sprintColding <= 0)
            {
                m_AudioSource.PlayOneShot(SprintSound);
                Debug.Log("Sprint");
                // Wells are gathered again from ObstacleManager's children on each sprint, so only
                // those present now are sped up to 2.5; sprintTime is set only if at least one
                // well exists.
                wellControllers = GameObject.Find("ObstacleManager").GetComponentsInChildren<WellController>();
                for (int i = 0; i < wellControllers.Length; i++)
                {
                    wellControllers[i].Speed = 2.5f;
                    sprintTime = 1;
                    Debug.Log("加速" + wellControllers[i].name);
                }

                sprintColding = 1;
            }
        }


    }
    #endregion

    #region 跳跃转向
    public void JumpRotate()
    {
        if (!isDeath && velocity.y > 0)
        {
            // rotation.z is the quaternion component, not degrees: for a pure z rotation it is
            // sin(angle/2), so 0.3 caps the tilt at about 35 degrees. Rising tilts up by 1 degree
            // per frame, and falling tilts down by 1.5.
            if (m_PlayerImage.transform.rotation.z < 0.3)
            {
                m_PlayerImage.transform.Rotate(new Vector3(0, 0, 1));
            }
        }
        else if (!isDeath && velocity.y < 0)
        {
            if (m_PlayerImage.transform.rotation.z > -0.3)
            {
                m_PlayerImage.transform.Rotate(new Vector3(0, 0, -1.5f));
            }
        }
    }
    #endregion
    #region 死亡
    /// <summary>
    /// 死亡代码
    /// </summary>
    public void Death()
    {
        // deathTime makes the upward kick fire only on the first call after dying; Reset sets it
        // back to 0.
        if (IsDeath && deathTime == 0)
        {
            velocity.y = jumpVelocity;
            velocity.y += gravity * Time.deltaTime;
            controller.Move(velocity * Time.deltaTime);
            deathTime++;
        }
        if (deathRotate)
        {
            m_PlayerImage.transform.Rotate(Vector3.forward * rotateSpeed);
        }
    }
    #endregion
    private void RePlay()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("Start");
            Debug.Log("GetKey:Space");
        }
    }

    #region 对象池需要的额方法
    /// <summary>
    /// Moves the player to (-1, 0, 0) and clears the death state, including deathTime, so Death's
    /// kick can fire again; velocity and cooldowns keep their values.
    /// </summary>
    public void Reset()
    {
        gameObject.transform.position = new Vector3(-1, 0, 0);
        deathRotate = false;
        isDeath = false;
        deathTime = 0;


    }

    #endregion
}
