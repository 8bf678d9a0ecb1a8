/*
 * Moves a bullet right at 4 units per second while isFire is set, and handles what it hits.
 * Hitting an Obstacle stops and hides the bullet, spawns the Boom prefab at its position and
 * removes the obstacle half a second later. Hitting an Enemy hides both and removes the enemy. The
 * bullet object itself is removed only by its 2 second timer.
 */
using UnityEngine;

[RequireComponent(typeof(Controller2D))]
public class Bullet : MonoBehaviour
{
    //ڵ任
    private Transform m_Transform;
    //Чsprite
    private GameObject Boom;
    //жǷ
    public bool isFire;
    void Start()
    {
        //ʼ
        m_Transform = gameObject.GetComponent<Transform>();

        Boom = Resources.Load<GameObject>("Boom");

        isFire = true;
    }

    // Update is called once per frame
    void Update()
    {
        Move(ref isFire);
        // Called every frame, but the first call already schedules destruction 2 seconds after the
        // bullet's first Update.
        Destroy(gameObject, 2f);
    }

    public void Move(ref bool isFire)
    {
        if (isFire)
            //ǰƶ
            m_Transform.Translate(Vector3.right * Time.deltaTime * 4f);
    }
    /// <summary>
    /// ж
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //ǷǽǶӦ
        if (collision.transform.tag == "Obstacle")
        {
            Debug.Log(gameObject.name + "打中" + collision.transform.name);

            //ȡCollider2D4
            isFire = false;
            // Turning off the collider stops further trigger callbacks from this bullet while it
            // waits for its timer.
            gameObject.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            GameObject boomClone = Instantiate<GameObject>(Boom, m_Transform.position, Quaternion.identity);
            collision.gameObject.layer = 0;

            ////һʱͺDestroy
            Destroy(boomClone, 0.8f);
            Destroy(collision.gameObject, 0.5f);
        }
        else if (collision.transform.tag == "Enemy")
        {
            Debug.Log(gameObject.name + "打中" + collision.transform.name);

            //ȡCollider2D4
            isFire = false;
            gameObject.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;

            collision.GetComponent<Collider2D>().enabled = false;
            collision.GetComponent<SpriteRenderer>().enabled = false;
            //һʱͺDestroy
            Destroy(collision.gameObject, 0.5f);
        }
    }
}
