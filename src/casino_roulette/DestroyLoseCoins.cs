/*
 * Destroys any object tagged Coin that collides with this object's 2D collider.
 */
using UnityEngine;

namespace casino_roulette
{
    public class DestroyLoseCoins : MonoBehaviour
    {
        void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.tag == "Coin")
            {
                Destroy(collision.gameObject);
            }
        }
    }
}
