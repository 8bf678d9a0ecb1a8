using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// س÷చ
/// </summary>
public class StartManager : MonoBehaviour
{
    //ǰı任
    private Text m_Score;
    //ʷ߷
    private int score;
    /// <summary>
    /// GetInt gives 0 when no best score has been saved yet.
    /// </summary>
    private void Start()
    {
        //ʼ
        m_Score = GameObject.Find("StartScore").GetComponent<Text>();
        //ʷ߷
        score = PlayerPrefs.GetInt("currentScore");
        //»Ŀǰʷ
        m_Score.text = "Best Score:" + score;
    }
}
