/*
 * On touching an Obstacle-tagged collider, moves it to layer 0, switches off its BoxCollider2D and
 * destroys it half a second later.
 */
using UnityEngine;
//FunctionManagerŵ÷
public class ProtectiveCoverC : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Obstacle")
        {
            Debug.Log("防御罩防御");

            collision.gameObject.layer = 0;
            collision.GetComponent<BoxCollider2D>().enabled = false;

            Destroy(collision.gameObject, 0.5f);
        }
    }
}
