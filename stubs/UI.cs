// Stand-in for Unity's UI, EventSystems and 2D physics parts (UnityEngine.UI, UnityEngine.EventSystems):
// not Unity. Images and texts only report what they would show; input comes from the host.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        Sprite current;
        public Color color;

        public Sprite sprite
        {
            get => current;
            set
            {
                if (current?.name == value?.name) return;
                current = value;
                Engine.Print("image " + gameObject.path + " " + value?.name);
            }
        }
    }

    public class Text : Behaviour
    {
        string current;

        public string text
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                Engine.Print("text " + gameObject.path + " " + value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    //makes its object tappable; disabled, the button is locked
    public class EventTrigger : MonoBehaviour { }

    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public sealed class Camera
    {
        public static Camera main { get; } = new Camera();

        //the screen is the world here: no projection is drawn
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }
}
