/*
 * Spawns enemies under this object at x 3, first after 15 seconds, then every 5 seconds until 30
 * seconds have passed and every 3 seconds after that.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    //Ԥ
    private GameObject m_Enemy;
    //任
    private Transform m_Transform;
    //ʱ
    private float timeLoading;
    //ʱ
    private float createTime;
    void Awake()
    {
        //ʼ
        timeLoading = 0;
        createTime = 15f;
    }
    void Start()
    {
        //
        m_Enemy = Resources.Load<GameObject>("Enemy");
        //ʼ
        m_Transform = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        timeLoading += Time.deltaTime;
        // Counts down only while positive, so CreateEnemy sees the timer at or below zero until it
        // resets it.
        if (createTime > 0)
        {
            createTime -= Time.deltaTime;
        }

        CreateEnemy();
    }

    /// <summary>
    /// Random.Range with integers excludes the maximum, so enemies spawn only at height -1 or 0.
    /// </summary>
    public void CreateEnemy()
    {
        //ڵʱ
        if (createTime <= 0)
        {
            //ڶμ
            Instantiate<GameObject>(m_Enemy, new Vector2(3, Random.Range(-1, 1)), Quaternion.identity, m_Transform);

            //ʱٵʱ     
            if (timeLoading <= 30f)
            {
                createTime = 5f;
            }
            else if (timeLoading > 30f)
            {
                createTime = 3f;

            }
        }
    }
}
