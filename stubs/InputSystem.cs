// Plain stand-in for the engine's input system: a mouse whose position the host part sets, so that the scripts run here.
namespace UnityEngine.InputSystem
{
    public class Mouse
    {
        public static Mouse current = new Mouse();

        public Vector2Control position = new Vector2Control();
    }

    public class Vector2Control
    {
        public Vector2 value;

        public Vector2 ReadValue() => value;
    }
}
