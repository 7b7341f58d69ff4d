// Stand-in for UnityEngine.UI: plain components whose values the scripts and the host set and read;
// also the post-processing and volumetric-light renderers, plain behaviours.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material = new Material(Shader.Find("UI/Default"));
    }

    public class Text : Graphic { public string text = ""; }
    public class RawImage : Graphic { public Texture texture; }
    public class Image : Graphic { public float fillAmount = 1; }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
        // What a click on the button does: the host reaches it by SendMessage("Press").
        void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Toggle : Selectable { public bool isOn; }
    public class Dropdown : Selectable { public int value; }
    public class Slider : Selectable { public float value; }
}

namespace UnityEngine.PostProcessing
{
    /// <summary>Renderer: a plain behaviour.</summary>
    public class PostProcessingBehaviour : MonoBehaviour { }
}

/// <summary>Renderer: a plain behaviour.</summary>
public class VolumetricLightRenderer : UnityEngine.MonoBehaviour { }
