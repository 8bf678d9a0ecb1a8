/*
 * Moves a well left at speed, 0.7 units per second unless changed, and destroys it after 9
 * seconds. It awards one point as it passes the scoring window while the player lives. Once the
 * player dies it moves the well to layer 0; Reset sets layer 8.
 */
using UnityEngine;

/// <summary>
/// Well
/// </summary>
public class WellController : MonoBehaviour
{
    //ڵı任
    private Transform m_Transform;
    //
    private Player m_Player;
    //ײ
    private Collider2D m_Collider2D;
    //ʾűScript
    private Score m_Score;
    //ٶ
    private float speed;
    //Ƿ
    public bool isDestory;

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }
    void Awake()
    {
        //ʼٶ
        speed = 0.7f;
    }
    void Start()
    {
        //
        m_Player = GameObject.Find("Player").GetComponent<Player>();
        //scoreű
        m_Score = GameObject.Find("Score").GetComponent<Score>();
        //ʼWell
        m_Transform = gameObject.GetComponent<Transform>();

        m_Collider2D = gameObject.GetComponent<Collider2D>();
        //Ƿ
        isDestory = false;

        Destroy(gameObject, 9f);
    }
    // Update is called once per frame
    void Update()
    {
        if (!isDestory)
        {
            //ƶ
            m_Transform.Translate(Vector3.left * Time.deltaTime * speed);
        }

        if ((m_Transform.position.x + 1.1f) < 0.1f)
        {
            // Scores only while x is between -1.2 and -1.0. Both wells of a pair share x, so both
            // call AddScore in the same frame, and Score's cooldown keeps the pair to one point.
            if (m_Transform.position.x + 1.1f >-0.1f && !m_Player.IsDeath)
            {
                m_Score.AddScore(1);
            }
        }

        if (m_Player.IsDeath)
        {
            gameObject.layer = 0;
        }
    }
    public void Reset()
    {
        gameObject.layer = 8;
    }
}
