// Part of a plain stand-in of Unity's engine.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1f;
        float v;
        /// <summary>
        /// No change event fires here, unlike Unity's Slider.
        /// </summary>
        public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
