/*
 * Scrolls the water wave offset over time by writing _WaveOffset onto the shared material, in edit
 * mode as well.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {
        private void Update()
        {
            var r = GetComponent<Renderer>();
            if (!r)
            {
                return;
            }
            var mat = r.sharedMaterial;
            if (!mat)
            {
                return;
            }

            var v = mat.GetVector("WaveSpeed");

            var scale = mat.GetFloat("_WaveScale");
            var t = (Time.time/7.0f);

            var offsetVector = v * (t * scale);
            // Each component wraps into [0, 1): at 14 s, t is 2, so with scale 0.5 the offset is
            // WaveSpeed × 1, then wrapped.
            var offsetVectorQ = new Vector4(Mathf.Repeat(offsetVector.x, 1.0f), Mathf.Repeat(offsetVector.y, 1.0f), Mathf.Repeat(offsetVector.z, 1.0f), Mathf.Repeat(offsetVector.w, 1.0f));

            mat.SetVector("_WaveOffset", offsetVectorQ);
        }
    }
}
