// Plain stand-in for the engine's mathematics package (float3, math.any), so that the scripts run here.
namespace Unity.Mathematics
{
    public struct float3
    {
        public float x, y, z;

        public static explicit operator float3(UnityEngine.Vector3 v) => new float3 { x = v.x, y = v.y, z = v.z };
    }

    public static class math
    {
        public static bool any(float3 v) => v.x != 0 || v.y != 0 || v.z != 0;
    }
}
