// A plain stand-in for the Light2D of Unity's 2D render pipeline: only its colour; nothing is lit.
namespace UnityEngine.Experimental.Rendering.Universal;

public class Light2D : Component {
    public Color color;
}
