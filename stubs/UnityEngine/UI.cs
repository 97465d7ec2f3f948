// A plain stand-in for the Unity engine, not the engine: the two UI components that
// LoadingEkrani uses.
namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Color color;
    }

    public class Text : MonoBehaviour
    {
        public Color color;
        public string text;
    }
}
