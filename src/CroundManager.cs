/*
 * Spawns five ground piece prefabs on independent countdown timers. Each timer starts staggered at
 * 0, 2, 4, 6 or 8 seconds and reloads to its own interval, so pieces appear in a repeating but
 * uneven pattern. Each piece is parented under this object at x 3 with a random height.
 */
using UnityEngine;

/// <summary>
/// ؽű
/// </summary>
public class CroundManager : MonoBehaviour
{
    //任
    private Transform m_Transform;
    //صԤ
    private GameObject Cround_1;
    private GameObject Cround_2;
    private GameObject Cround_3;
    private GameObject Cround_4;
    private GameObject Cround_5;
    //ʱ
    private float coldTime1;
    private float coldTime2;
    private float coldTime3;
    private float coldTime4;
    private float coldTime5;
    // Start is called before the first frame update
    void Start()
    {
        //ʼ
        m_Transform = gameObject.GetComponent<Transform>();

        Cround_1 = Resources.Load<GameObject>("Cround/Cround1");
        Cround_2 = Resources.Load<GameObject>("Cround/Cround2");
        Cround_3 = Resources.Load<GameObject>("Cround/Cround3");
        Cround_4 = Resources.Load<GameObject>("Cround/Cround4");
        Cround_5 = Resources.Load<GameObject>("Cround/Cround5");

        //ʼʱ
        coldTime1 = 0f;
        coldTime2 = 2f;
        coldTime3 = 4f;
        coldTime4 = 6f;
        coldTime5 = 8f;
    }

    // Update is called once per frame
    void Update()
    {
        //ɵصص
        CreateCround(Cround_1, ref coldTime1, 3f);

        CreateCround(Cround_2, ref coldTime2, 5f);

        CreateCround(Cround_3, ref coldTime3, 7f);

        CreateCround(Cround_4, ref coldTime4, 9f);

        CreateCround(Cround_5, ref coldTime5, 4f);
    }
    /// <summary>
    /// غ
    /// </summary>
    /// <param name="cround">صԤ</param>
    /// <param name="time">ʱ</param>
    /// <param name="waitTime">ȴʱ</param>
    private void CreateCround(GameObject cround,ref float time,float waitTime)
    {
        // The frame that reaches zero only subtracts and the spawn happens on the next frame, so
        // Cround2 first appears after about 2 seconds and then every 5 seconds plus one frame.
        if (time > 0)
        {
            time -= Time.deltaTime;
        }
        else if (time <= 0)
        {
            // Height is drawn between -0.7 and 1.5.
            Instantiate<GameObject>(cround, new Vector3(3, Random.Range(1.5f, -0.7f), 0), Quaternion.identity, m_Transform);
            time = waitTime;
        }
    }
}
