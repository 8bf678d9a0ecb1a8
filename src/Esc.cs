using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// ˳ϷScript
/// </summary>
public class Esc : MonoBehaviour
{
    /// <summary>
    /// ѰϷ
    /// </summary>
    public void EscGame()
    {
        //˳
        Application.Quit();
    }
}
