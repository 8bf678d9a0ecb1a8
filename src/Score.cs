using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ʾScript
/// </summary>
public class Score : MonoBehaviour
{
    //Scoreı任
    private Text m_Score;
    //
    private Player m_Player;
    //ӵ
    private int score;
    //ʷ߷
    private int bestScore;
    //ӵļ
    private float coldTime;

    private static Score _instance;

    public int L_Score
    {
        get { return score; }
        set { score = value; }
    }
    public float ColdTime
    {
        get { return coldTime; }
        set { coldTime = value; }
    }
    /// <summary>
    /// ķ
    /// </summary>
    public static Score GetInstance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        //ʼ
        m_Score = gameObject.GetComponent<Text>();
        //
        m_Player = GameObject.Find("Player").GetComponent<Player>();
        //ӵ
        score = 0;
        //ʷ߷ĳʼ
        bestScore = 0;

        coldTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(coldTime > 0)
        {
            // The cooldown counts game time: a third of a second, longer than a well's 0.29 s in
            // the scoring window, before another point is accepted.
            coldTime -= Time.deltaTime * 3f;
        }
        if (m_Player.IsDeath)
        {
            // Written every frame while dead. The best score is stored under "currentScore" and
            // changes only when exceeded. GetInt gives 0 for a missing key.
            PlayerPrefs.SetInt("score", score);
            //찾صǵȡlastPlayedɴСֵ  
            if (PlayerPrefs.GetInt("score") > PlayerPrefs.GetInt("currentScore"))
            {
                bestScore = PlayerPrefs.GetInt("score");

                PlayerPrefs.SetInt("currentScore", bestScore);
            }
        }
    }
    /// <summary>
    /// ӷ
    /// </summary>
    /// <param name="number">ӼӷķֵӦ</param>
    public void AddScore(int number)
    {
        // One well reports many times while in its window. This guard turns that into one point.
        if (coldTime <= 0f)
        {
            score += number;
            // The label only changes when a point is accepted.
            m_Score.text = "分数:" + score;
            coldTime = 1f;
        }
    }
}
