// Stand-in for the engine's UI: graphics keep their state, buttons and sliders call their events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
    }

    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Shadow : Behaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        internal bool CanReact()
        {
            return interactable && enabled && gameObject.activeInHierarchy;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }

        /// <summary>Invokes onClick when the button is interactable and enabled on an active object.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button triggers onClick in this stub, while Unity's Button ignores every
            // button but the left one and also respects parent CanvasGroups.
            if (CanReact())
            {
                _onClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float _value;
        private SliderEvent _onValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        /// <summary>Kept within 0 and 1, the slider's range; a change invokes onValueChanged.</summary>
        public float value
        {
            get { return _value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            // The range here is fixed at 0 to 1, while Unity clamps to the slider's minValue and
            // maxValue and rounds when wholeNumbers is set.
            float clamped = Mathf.Clamp01(input);
            if (clamped == _value)
            {
                return;
            }
            _value = clamped;
            _onValueChanged.Invoke(clamped);
        }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// Where the camera's ray through the screen point meets the rect's plane; with no camera,
        /// the screen point at the rect's depth.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            if (cam == null)
            {
                // With no camera, Unity casts a forward ray from the screen point onto the rect's
                // plane, but this stub just takes the rect's z, which agrees only for a rect
                // facing the screen.
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
                return true;
            }
            Ray ray = cam.ScreenPointToRay(screenPoint);
            Plane plane = new Plane(rect.forward, rect.position);
            float distance;
            if (!plane.Raycast(ray, out distance))
            {
                worldPoint = Vector3.zero;
                return false;
            }
            worldPoint = ray.GetPoint(distance);
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Camera pressEventCamera { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
