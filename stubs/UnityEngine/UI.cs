// Stand-in for the Unity engine: UI, rendering and asset types, and the small namespaces the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
    public class Camera : Behaviour { }
    public class Light : Behaviour { }
    public class Renderer : Behaviour { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public void SetPositions(Vector3[] positions) => this.positions = positions;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class ScriptableObject : Object { }
}

namespace UnityEngine.UI
{
    /// <summary>A UI element: its rectangle is anchoredPosition as centre, in screen pixels, and sizeDelta.</summary>
    public class Graphic : Behaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1f;
        /// <summary>
        /// The lower bound is always 0 and no change event fires, whereas Unity's slider clamps to
        /// minValue and invokes onValueChanged.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, 0, maxValue); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public EventSystem() => current = this;

        public static EventSystem current { get; private set; }

        /// <summary>Lists each UI element active in the hierarchy whose rectangle holds the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Results come in find order, not sorted front to back as Unity's RaycastAll sorts
            // them.
            foreach (var element in Object.FindObjectsByType<UI.Graphic>(FindObjectsSortMode.None))
            {
                var rect = element.rectTransform;
                if (Math.Abs(eventData.position.x - rect.anchoredPosition.x) <= rect.sizeDelta.x / 2 &&
                    Math.Abs(eventData.position.y - rect.anchoredPosition.y) <= rect.sizeDelta.y / 2)
                    raycastResults.Add(new RaycastResult { gameObject = element.gameObject });
            }
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace Unity.VisualScripting
{
    public static class UnityObjectUtility
    {
        public static bool IsDestroyed(this UnityEngine.Object target) => target.destroyed;
    }
}
