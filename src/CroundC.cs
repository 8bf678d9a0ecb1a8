using UnityEngine;
//ȫɫ
public class CroundC : MonoBehaviour
{
    //ڵı任
    private Transform m_Transform;
    // Start is called before the first frame update
    void Start()
    {
        //ʼ
        m_Transform = gameObject.GetComponent<Transform>();

        // At 0.5 units per second, a piece travels 6 units left over its 12 s life.
        Destroy(gameObject, 12f);
    }

    // Update is called once per frame
    void Update()
    {
        //صͼ
        m_Transform.Translate(Vector3.left * Time.deltaTime * 0.5f);
    }
}
