// Plain stand-in: empty types for the namespaces that the scripts only import, so that their usings compile.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute { }
}

namespace NaughtyAttributes
{
    public class ButtonAttribute : System.Attribute { }
}
