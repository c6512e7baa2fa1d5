// Stand-in for Unity's UI (UnityEngine.UI): a button that a host clicks, and a slider.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
