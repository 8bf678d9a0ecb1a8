using UnityEngine;

/// <summary>
/// FunctionTextϼֽͼ
/// </summary>
public class FunctionTextControl : MonoBehaviour
{
    //Ӧʵ
    private float coldTime;
    void Awake()
    {
        //ʼΪ0
        coldTime = 5;
    }

    // Update is called once per frame
    void Update()
    {
        //
        if (coldTime > 0)
        {
            // The step is fixed per frame, not per second: 5 / 0.05 = 100 frames before hiding.
            coldTime -= 0.05f;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
