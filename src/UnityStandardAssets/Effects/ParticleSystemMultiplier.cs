using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        private void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime scales by the midpoint of multiplier and 1. For example, multiplier 3
                // gives 2.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Restart so the scaled settings apply from the first particle.
                system.Clear();
                system.Play();
            }
        }

        public float multiplier = 1;
    }
}
