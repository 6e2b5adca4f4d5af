// Plain stand-in of the Unity engine's clock, device input, editor gizmos and sound: only the members
// the game's scripts, the example and the tests call. The host (the example or a test) sets the frame
// time and the device input; gizmos and sounds are written as lines to standard output.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's real time, set by the host.
        /// </summary>
        public static float unscaledDeltaTime;

        public static float timeScale = 1f;

        /// <summary>
        /// The frame time scaled by timeScale, so a paused game's clock stands still.
        /// </summary>
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// The key pressed down in this frame, set by the host; None for none.
        /// </summary>
        public static KeyCode keyDown;

        /// <summary>
        /// The device's acceleration in this frame, set by the host.
        /// </summary>
        public static Vector3 acceleration;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine("Gizmos.DrawSphere {0} radius {1} {2}", center, radius.ToString(CultureInfo.InvariantCulture), color);
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("AudioSource.Play " + gameObject.name);
        }
    }
}
