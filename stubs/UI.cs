// Plain stand-in for the engine's UI controls, so that the scripts run here.
namespace UnityEngine.UI
{
    public struct Navigation
    {
        public enum Mode { Automatic, Explicit }

        public Mode mode;
        public Selectable selectOnUp, selectOnDown;
    }

    public class Selectable : MonoBehaviour
    {
        public Navigation navigation;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;

        public void SetIsOnWithoutNotify(bool value) => isOn = value;
    }
}
