// Stand-in for the 3D engine's input: what the host set for this frame (a tap, held keys, the tilt,
// a swipe), read through the engine's Input calls.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static Vector3 acceleration { get { return new Vector3(Engine.tiltX, 0, 0); } }

        public static Touch[] touches
        {
            get { return Engine.swipeY == 0 ? new Touch[0] : new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, Engine.swipeY) } }; }
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.keysHeld.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Engine.tap != null;
        }

        public static float GetAxis(string axisName)
        {
            return 0;
        }
    }
}
