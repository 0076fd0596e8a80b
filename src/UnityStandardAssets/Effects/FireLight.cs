/*
 * Makes a fire light flicker, with Perlin noise driving both its intensity and a jitter around a
 * point one unit above its parent, until Extinguish stops it.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;


        // Use this for initialization
        private void Start()
        {
            // A random offset of 0 to 100 per light, so lights do not flicker in step.
            m_Rnd = UnityEngine.Random.value*100;
            m_Light = GetComponent<Light>();
        }


        // Update is called once per frame
        private void Update()
        {
            // The rest is only for burning fires
            if (m_Burning)
            {
                // Lose intensity
                m_Light.intensity = 2 * Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time * 1);

                // Flick around
                var f = Mathf.PerlinNoise(m_Rnd + (Time.time*2), m_Rnd + 1 + (Time.time*2)) - .5f;
                var g = Mathf.PerlinNoise(m_Rnd + 2 + (Time.time*2), m_Rnd + 3 + (Time.time*2)) - .5f;
                var h = Mathf.PerlinNoise(m_Rnd + 4 + (Time.time*2), m_Rnd + 5 + (Time.time*2)) - .5f;

                // Each axis drifts about ±0.5 around Vector3.up.
                transform.localPosition = Vector3.up + new Vector3(f,g,h)*1;
            }
        }

        public void Extinguish()
        {
            m_Burning = false;
            // Updates stop, so the light keeps its last position.
            m_Light.enabled = false;
        }
    }
}
