// Stand-in for the Standard Assets Bloom image effect: a plain stand-in that keeps its settings; nothing is rendered.
namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : UnityEngine.MonoBehaviour
    {
        public float bloomIntensity = 0.5f;
        public float bloomThreshold = 0.5f;
    }
}
