/*
 * Spawns skill pickups in a fixed order: attack, then defense, then sprint, each only after the
 * one before has been collected, at x 3 with a random y between -0.5 and 0.5. A countdown gates
 * each spawn: 5 seconds for the first, then 10 to 14 whole seconds after each attack or defense
 * spawn. It also holds the three unlock flags that Player and Reward read through the static
 * instance, and it clears them while the player is dead.
 */
using UnityEngine;
/// <summary>
/// 奖励产生
/// </summary>
public class RewardManager : MonoBehaviour
{
    private GameObject AtReward;
    private GameObject DfReward;
    private GameObject SpReward;
    [HideInInspector]
    public GameObject ATT;
    [HideInInspector]
    public GameObject DET;
    [HideInInspector]
    public GameObject SPT;
    private Transform m_Transform;

    private Player m_Player;

    /// <summary>
    /// 创建奖励的冷却时间
    /// </summary>
    private float createRewardColdingTime;

    /// <summary>
    /// 能否创建
    /// </summary>
    private bool canCreate;
    /// <summary>
    /// 攻击技能获取情况
    /// </summary>
    private bool canAttack;
    /// <summary>
    /// 防御技能获取情况
    /// </summary>
    private bool canDefense;
    /// <summary>
    /// 冲刺技能获取情况
    /// </summary>
    private bool canSprint;

    /// <summary>
    /// Set in Awake, so GetInstance is valid for other scripts from their Start onward; a second
    /// RewardManager would replace it.
    /// </summary>
    private static RewardManager _instance;
    /// <summary>
    /// 攻击技能获取情况
    /// </summary>
    public bool CanAttack { get => canAttack; set => canAttack = value; }
    /// <summary>
    /// 防御技能获取情况
    /// </summary>
    public bool CanDefense { get => canDefense; set => canDefense = value; }
    /// <summary>
    /// 冲刺技能获取情况
    /// </summary>
    public bool CanSprint { get => canSprint; set => canSprint = value; }

    public static RewardManager GetInstance()
    {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
        createRewardColdingTime = 5;
        canCreate = true;
        canAttack = false;
        canDefense = false;
        canSprint = false;

        // The texts are found in Awake, while still active, and hidden in Start; Reward shows each
        // one when its skill is picked up.
        ATT = GameObject.Find("AttackText");
        DET = GameObject.Find("DefenseText");
        SPT = GameObject.Find("SprintText");

    }
    // Start is called before the first frame update
    void Start()
    {
        AtReward = Resources.Load<GameObject>("ATReward");
        DfReward = Resources.Load<GameObject>("DFReward");
        SpReward = Resources.Load<GameObject>("SPReward");

        m_Player = GameObject.Find("Player").GetComponent<Player>();

        ATT.SetActive(false);
        DET.SetActive(false);
        SPT.SetActive(false);

        m_Transform = gameObject.GetComponent<Transform>();

    }

    // Update is called once per frame
    void Update()
    {

        // The countdown stops once canCreate is false, which happens after the sprint pickup is
        // spawned.
        if (createRewardColdingTime > 0 && canCreate)
        {
            createRewardColdingTime -= Time.deltaTime;
        }
        // Death clears every unlock on each frame, so no skill can fire while the player is dead.
        if (m_Player.IsDeath)
        {
            canAttack = false;
            canDefense = false;
            canSprint = false;
        }
        CreateReward();

    }
    /// <summary>
    /// 创建奖励
    /// </summary>
    private void CreateReward()
    {
        if (createRewardColdingTime <= 0 && canCreate)
        {
            if (!canAttack)
            {
                GameObject item = Instantiate(AtReward, new Vector2(3, Random.Range(0.5f, -0.5f)), Quaternion.identity, m_Transform);
                item.name = "ATReward";
                // Random.Range with int arguments excludes the maximum, giving 10 to 14. If the
                // pickup is missed, another attack pickup spawns after that delay, because
                // canAttack is still false.
                createRewardColdingTime = Random.Range(10, 15);
            }
            else if (canAttack && !canDefense)
            {
                GameObject item = Instantiate(DfReward, new Vector2(3, Random.Range(0.5f, -0.5f)), Quaternion.identity, m_Transform);
                item.name = "DFReward";
                createRewardColdingTime = Random.Range(10, 15);
            }
            else if (canAttack && canDefense && !canSprint)
            {
                GameObject item = Instantiate(SpReward, new Vector2(3, Random.Range(0.5f, -0.5f)), Quaternion.identity, m_Transform);
                item.name = "SPReward";
                // Sprint is the last pickup, so spawning stops here for good instead of restarting
                // the countdown.
                canCreate = false;
            }
        }
    }
}
