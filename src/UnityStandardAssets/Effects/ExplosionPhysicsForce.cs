using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        // Grabs all the close-by rigidbodies and simulates an explosive force on them
        public float explosionForce = 4;

        private System.Collections.IEnumerator Start()
        {
            // wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null;

            float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
            // Radius grows with the multiplier, so a multiplier of 2 gives a radius of 20 units.
            float r = 10*multiplier;
            var cols = Physics.OverlapSphere(transform.position, r);
            // A rigidbody with several colliders comes back once per collider, so each body is
            // kept once and pushed only once.
            var rigidbodies = new List<Rigidbody>();
            foreach (var col in cols)
            {
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody);
                }
            }
            foreach (var rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce*multiplier, transform.position, r, 1*multiplier, ForceMode.Impulse);
            }
        }
    }
}
