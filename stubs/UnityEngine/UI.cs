// Stand-in for UnityEngine.UI: plain components whose values the scripts and the host set and read;
// also the post-processing and volumetric-light renderers, plain behaviours.
using System.Linq;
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

    /// <summary>A user's click reaches a control by SendMessage("Press"), only where Unity's raycast would.</summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };

        /// <summary>
        /// Interactable and active, every CanvasGroup on it and its parents interactable and blocking
        /// raycasts, and no active blocking group over it: with no geometry, a later sibling of the
        /// control or of a parent below the root lies over it.
        /// </summary>
        protected bool Reachable()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && !(group.interactable && group.blocksRaycasts)) return false;
                if (t.parent == null) continue;
                var later = t.parent.children.Skip(t.parent.children.IndexOf(t) + 1).Select(s => s.GetComponent<CanvasGroup>());
                if (later.Any(over => over != null && over.gameObject.activeSelf && over.blocksRaycasts)) return false;
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
        void Press() { if (Reachable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
        void Press() { if (Reachable()) isOn = !isOn; }
    }

    public class Dropdown : Selectable
    {
        int selected;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        public int value { get { return selected; } set { if (selected == value) return; selected = value; onValueChanged.Invoke(value); } }
        void Press(int item) { if (Reachable()) value = item; }
    }

    public class Slider : Selectable
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value { get { return current; } set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }
        void Press(float to) { if (Reachable()) value = to; }
    }
}

namespace UnityEngine.PostProcessing
{
    /// <summary>Renderer: a plain behaviour.</summary>
    public class PostProcessingBehaviour : MonoBehaviour { }
}

/// <summary>Renderer: a plain behaviour.</summary>
public class VolumetricLightRenderer : UnityEngine.MonoBehaviour { }
