/*
 * Any trigger collider that enters this object and carries a Life component has that Life's
 * YouDead called at once.
 */
using UnityEngine;

namespace BarraVida
{
    public class Enemy : MonoBehaviour
    {
        public float daño;

        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.GetComponent<Life>())
            {
                col.GetComponent<Life>().YouDead();
            }
        }
    }
}
