/*
 * Moves an enemy left at 2 units per second while spinning its EnemyImage child at 270 degrees per
 * second. Touching the Player marks the player dead and spinning, then hides the enemy; past the
 * left edge it is destroyed.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    //任
    private Transform m_Transform;
    //ָ
    private GameObject m_Player;
    //ɷļ
    private bool canMove;

    // Start is called before the first frame update
    void Start()
    {
        //ʼ
        m_Transform = gameObject.GetComponent<Transform>();
        //ȡ
        m_Player = GameObject.Find("Player");

        canMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            //Ŀ
            m_Transform.Translate(Vector2.left * Time.deltaTime * 2);

            m_Transform.Find("EnemyImage").Rotate(new Vector3(0, 0, Time.deltaTime * 270));
        }

        //ɵ
        if (gameObject.transform.position.x <= -1f)
        {
            // Called every frame from x -1 on, but Die destroys only once x reaches -3, about one
            // second later at this speed.
            Die();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            m_Player.GetComponent<Player>().IsDeath = true;
            m_Player.GetComponent<Player>().DeathRotate = true;
            canMove = false;

            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// ɵ
    /// </summary>
    private void Die()
    {
        if (m_Transform.position.x <= -3f)
        {
            Destroy(gameObject);
        }
    }
}
