/*
 * Plays one extinguish sound chosen at random on start.
 */
namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : UnityEngine.MonoBehaviour
    {
        public UnityEngine.AudioClip[] extinguishSounds;
        // Use this for initialization
        void Start()
        {
            // The clip array must not be empty; the upper bound is exclusive.
            GetComponent<UnityEngine.AudioSource>().clip = extinguishSounds[UnityEngine.Random.Range(0, extinguishSounds.Length)];
            GetComponent<UnityEngine.AudioSource>().Play();
        }


    }
}
