/*
 * Holds the restart screen. The instance registers itself as a static singleton in Awake, then
 * hides its object in Start. Restart plays a sound, resets the Player and Well prefab components
 * loaded from Resources rather than scene instances, and loads the Start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameRestart : MonoBehaviour
{
    //
    private Player m_Player;
    //ɫ
    private WellController m_WellController;

    private AudioSource m_Audio;
    private static GameRestart _instance;

    /// <summary>
    /// ṩ
    /// </summary>
    public static GameRestart GetInstance()
    {
        return _instance;
    }
    void Awake()
    {
        // GetInstance returns null until this Awake has run.
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        m_Player = Resources.Load<GameObject>("Player").GetComponent<Player>();
        m_WellController = Resources.Load<GameObject>("Well").GetComponent<WellController>();

        m_Audio = gameObject.GetComponent<AudioSource>();

        gameObject.SetActive(false);
    }
    /// <summary>
    /// ²
    /// </summary>
    public void Restart()
    {
        m_Audio.Play();
        //O mai??????
        //prefabs src??,????????????????src????or?????scene ??????ošΥ??????ԴaԤ⣺$E\A??̆չa؆??????[?a??
        m_Player.Reset();
        m_WellController.Reset();

        SceneManager.LoadScene("Start");
    }
}
