// Stand-in for TextMeshPro (TMPro), which can't be had here: a text label that draws nothing.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
