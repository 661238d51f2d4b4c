// A plain stand-in for the Unity engine, which cannot run here: time, input, the screen and the camera.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        private static bool _held, _down, _up;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && _held;
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;

        /// <summary>Takes the mouse for a new frame; a press or release is seen in that frame only.</summary>
        internal static void NextFrame(Vector3 position, bool held)
        {
            mousePosition = position;
            _down = held && !_held;
            _up = !held && _held;
            _held = held;
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>An orthographic camera: the screen's height spans twice orthographicSize world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            var p = transform.position;
            return new Vector3(p.x + (screen.x - Screen.width / 2f) * UnitsPerPixel,
                p.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var p = transform.position;
            return new Vector3(Screen.width / 2f + (world.x - p.x) / UnitsPerPixel,
                Screen.height / 2f + (world.y - p.y) / UnitsPerPixel, world.z - p.z);
        }
    }
}
