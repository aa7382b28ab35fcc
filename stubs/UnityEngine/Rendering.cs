// Stand-in for the Unity engine (Camera, Canvas, Renderer, SpriteRenderer, RectTransformUtility): a plain stand-in
// that lets the project's code run; no rendering, physics or sound. The components only hold their values.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        public int sortingOrder { get; set; }

        public bool overrideSorting { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Plain arithmetic: the screen point minus the rect's position (no camera projection).
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 position = rect.position;
            localPoint = new Vector2(screenPoint.x - position.x, screenPoint.y - position.y);
            return true;
        }
    }
}
