/*
 * A pickup that drifts left at one unit per second and, when it touches the live player, unlocks
 * the skill matching its GameObject name in RewardManager and shows that skill's text.
 * RewardManager spawns it and sets the name; the object is destroyed about seven seconds after its
 * first Update whether or not it is picked up.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{
    private Transform m_Transform;

    private AudioSource m_Audio;

    private Player m_Player;

    private bool canMove;

    // Start is called before the first frame update
    void Start()
    {
        m_Transform = gameObject.GetComponent<Transform>();
        m_Audio = gameObject.GetComponent<AudioSource>();
        m_Player = GameObject.Find("Player").GetComponent<Player>();
        canMove = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            m_Transform.Translate(Vector2.left * Time.deltaTime);
        }

        // Called every frame, and each call schedules destruction seven seconds later; the
        // earliest one removes the object.
        Destroy(this.gameObject, 7);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && !m_Player.IsDeath)
        {
            m_Audio.Play();
            // The name set by RewardManager picks the skill. Disabling the sprite and collider
            // instead of destroying the object keeps it, and its playing AudioSource, alive until
            // the timed Destroy, and prevents a second trigger.
            if (this.gameObject.name == "ATReward")
            {
                canMove = false;
                RewardManager.GetInstance().CanAttack = true;
                SkillIcon.GetInstance().AttackColding = 0;
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                gameObject.GetComponent<Collider2D>().enabled = false;
                RewardManager.GetInstance().ATT.SetActive(true);
            }
            else if (this.gameObject.name == "DFReward")
            {
                canMove = false;
                RewardManager.GetInstance().CanDefense = true;
                SkillIcon.GetInstance().DefenseColding = 0;
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                gameObject.GetComponent<Collider2D>().enabled = false;
                RewardManager.GetInstance().DET.SetActive(true);

            }
            else if (this.gameObject.name == "SPReward")
            {
                canMove = false;
                RewardManager.GetInstance().CanSprint = true;
                SkillIcon.GetInstance().SprintColding = 0;
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                gameObject.GetComponent<Collider2D>().enabled = false;
                RewardManager.GetInstance().SPT.SetActive(true);
            }
        }
    }
}
