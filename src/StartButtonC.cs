/*
 * Starts the game from the Space key or a button click. Both play the click sound, load the Game
 * scene and set timeScale back to 1, which Controller2D leaves at 0 after a ground hit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
//ʼťĽű
public class StartButtonC : MonoBehaviour
{
    private AudioSource m_Audio;
    void Start()
    {
        m_Audio = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            m_Audio.Play();
            //Ϸľ
            SceneManager.LoadScene("Game");
            Time.timeScale = 1;
        }
    }
    public void Click()
    {
        m_Audio.Play();
        //Ϸľ
        SceneManager.LoadScene("Game");
        Time.timeScale = 1;
    }
}
