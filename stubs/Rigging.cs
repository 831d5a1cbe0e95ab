// Plain stand-in for the engine's animation rigging components, so that the scripts run here.
namespace UnityEngine.Animations.Rigging
{
    public class RigBuilder : Behaviour { }

    public class ChainIKConstraint : MonoBehaviour
    {
        public ChainIKConstraintData data;
    }

    public struct ChainIKConstraintData
    {
        public Transform target;
    }
}
