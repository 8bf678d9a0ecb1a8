/*
 * Spawns pairs of Well obstacles, a flipped one above and one below a random centre, each time the
 * last pair has moved far enough left. Each frame, the latest well's position is copied onto the
 * Transforms loaded from the Well prefab, and that position decides when the next pair appears.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    private float timeLoading;
    //͹״ͨĲͬСͨ
    private float CenterPoint;
    private int nameCount;
    //ż
    private Transform ParentTransform;
    //ӵobstacle1
    private Transform go1Transform;
    //ӵobstacle2
    private Transform go2Transform;
    private Vector3 createPoint;
    //,obstaclePrefab,
    private GameObject Well;
    private GameObject go1;
    private GameObject go2;
    //Ƿ
    private bool canCreate;
    //
    [SerializeField]
    private float coldTime;

    //ʼ
    void Start()
    {
        go1Transform = Resources.Load<GameObject>("Well").GetComponent<Transform>();
        go2Transform = Resources.Load<GameObject>("Well").GetComponent<Transform>();
        //
        Well = Resources.Load<GameObject>("Well");
        //ȡϰ
        ParentTransform = GameObject.Find("ObstacleManager").GetComponent<Transform>();

        createPoint = new Vector3(3, 0, 0);
        //ӵ     
        nameCount = 0;

        coldTime = 0;

        canCreate = true;
    }

    // Update is called once per frame
    void Update()
    {
        timeLoading += Time.deltaTime;
        if (go1 != null)
        {
            go1Transform.position = go1.transform.position;
        }
        else if (go2 != null)
        {
            go2Transform.position = go2.transform.position;
        }

        // A new pair starts once the tracked well is 1.1 units left of x 3; at WellController's
        // default 0.7 units per second, that takes about 1.6 seconds.
        if ((createPoint.x - go2Transform.position.x >= 1.1f) || createPoint.x - go1Transform.position.x >= 1.1f)
        {
            canCreate = true;
        }

        if (canCreate)
        {
            CreateWell();

            canCreate = false;
        }
    }
    /// <summary>
    /// ɾɾ
    /// </summary>
    public void CreateWell()
    {
        // After 20 seconds the centre range widens from ±0.7 to ±0.95.
        if (timeLoading <= 20f)
        {
            //Ь㴴λ
            CenterPoint = Random.Range(-0.7f, 0.7f);
        }
        else if (timeLoading > 20f)
        {
            CenterPoint = Random.Range(-0.95f, 0.95f);
        }
        //ϰ
        go1 = Instantiate<GameObject>(Well, new Vector3(3, (CenterPoint + 0.25f) + 1.25f, 0), Quaternion.identity, ParentTransform);
        // Top well: the centre plus 1.5, flipped upside down by the 180 degree turn about x. For a
        // centre of 0.3 it sits at 1.8 and its partner at -1.2.
        go1.transform.Rotate(new Vector3(180, 0, 0));
        go1.name = "Well" + nameCount;
        nameCount++;

        //ϰ
        go2 = Instantiate<GameObject>(Well, new Vector3(3, (CenterPoint - 0.25f) - 1.25f, 0), Quaternion.identity, ParentTransform);
        go2.name = "Well" + nameCount;
        nameCount++;
    }
}
