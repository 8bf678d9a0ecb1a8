/*
 * Toggles background music and keeps one music object alive across scenes. MusicText looks for an
 * object tagged Music. If none exists, it instantiates the prefab and names it Music, the name
 * BGMusic.Start then passes to GameObject.Find to get its AudioSource. A static counter lets only
 * the first BGMusic.Start mark that source to survive scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ŲּScript
/// </summary>
public class BGMusic : MonoBehaviour
{
    //
    private AudioSource BGmusic;
    //Ƿ
    private bool music;
    /// <summary>
    /// Static, so the count carries over scene reloads and is shared by every instance; only the
    /// first Start sees 0.
    /// </summary>
    public static int IsHaveUsed;
    public bool Music
    {
        get { return music; }
        set { music = value; }
    }
    void Start()
    {
        //ȫһ
        BGmusic = GameObject.Find("Music").GetComponent<AudioSource>();
        //Ĭֵ
        music = false;

        Debug.Log(IsHaveUsed);
        if (0 == IsHaveUsed)
        {
            //ָ
            DontDestroyOnLoad(gameObject.GetComponent<AudioSource>());
        }

        IsHaveUsed++;
    }
    public void OnMusicBTClick()
    {
        if (music)
        {
            BGmusic.Stop();
            music = false;
        }
        else if(!music)
        {
            BGmusic.Play();
            music = true;
        }
    }
}

/// <summary>
/// InstantformPrefabMethodD'MusicIşɺֱӷص
/// </summary>
//DontDestroyOnload伶ر
public class MusicText : MonoBehaviour
{

    ////Music丶ֶ
    private BGMusic m_BGM;
    private GameObject musicInstant;
    public GameObject objPrefabInstantSource;

    // Use this for initialization
    void Start()
    {
        //ڶʼʱһǷ丶Objects
        musicInstant = GameObject.FindGameObjectWithTag("Music");
        //?????Object??????prefab??,??????????
        //?????GameObject??????prefab??,??????????????  
        if (musicInstant == null)
        {
            musicInstant = Instantiate(objPrefabInstantSource);
            musicInstant.name = "Music";
        }

        m_BGM = musicInstant.GetComponent<BGMusic>();
    }

}
