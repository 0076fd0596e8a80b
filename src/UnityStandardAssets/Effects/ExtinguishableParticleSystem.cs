/*
 * Turns off emission on every child particle system when Extinguish is called.
 */
namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : UnityEngine.MonoBehaviour
    {
        private UnityEngine.ParticleSystem[] m_Systems;
        public float multiplier = 1;
        // Use this for initialization
        private void Start()
        {
            m_Systems = GetComponentsInChildren<UnityEngine.ParticleSystem>();
        }


        public void Extinguish ()
        {
            foreach (var system in m_Systems)
            {
                // m_Systems is filled in Start, so Extinguish must not run before Start.
                system.enableEmission = false;
            }
        }
    }
}
