/*
 * Turns the ground below a transform into footstep, jump and fall sounds, keeping all state
 * static. Awake stores the ray origin, and a downward raycast finds a collider whose tag names a
 * SurfaceType. The surface table maps that type to the number sent to InteractionAudio as the
 * Surface parameter. SetSun, SetRain and SetSnow switch every table entry to its weather variant,
 * and a cooldown coroutine on CoroutineCaller spaces footsteps by walk or run timing.
 */
using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

public class FootstepsSystem : MonoBehaviour
{
    private const float groundDetectionRange = 1f;
    /// <summary>
    /// Set in Awake, and every raycast method dereferences it, so an Awake must have run first.
    /// </summary>
    static Transform groundDetectionOrigin;
    static int groundDetectionLayerMask = 41029;

    #region Variables
    /// <summary>
    /// Holds three values per surface, and Value stays 0 until one of the Set methods picks a
    /// variant.
    /// </summary>
    private class Surface
    {
        float surfaceID;
        float wetSurfaceID;
        float inSnowSurfaceID;

        public float Value { get; private set; }

        public Surface(float surfaceID, float wetSurfaceID, float inSnowSurfaceID)
        {
            this.surfaceID = surfaceID;
            this.wetSurfaceID = wetSurfaceID;
            this.inSnowSurfaceID = inSnowSurfaceID;
        }

        public void SetSun() => Value = surfaceID;
        public void SetRain() => Value = wetSurfaceID;
        public void SetSnow() => Value = inSnowSurfaceID;
    }

    static float timeStepBetweenFootsteps = 0.56f;
    static float timeStepBetweenFootstepsInRun = 0.34f;
    static bool cooldown = false;
    static bool isRunning = false;

    public enum Weather
    {
        None, Sun, Rain, Snow
    }

    public enum SurfaceType
    {
        Concrete, Steel, Plate, Grass
    }

    public static Weather currentWeather;

    /// <summary>
    /// Traced: Concrete gives 0 in sun, 1 in rain and 6 in snow, while Steel gives 2 in both sun
    /// and snow.
    /// </summary>
    static Dictionary<SurfaceType, Surface> surfaces = new Dictionary<SurfaceType, Surface>
    {
        { SurfaceType.Concrete, new Surface(0, 1, 6)},
        { SurfaceType.Steel, new Surface(2, 3, 2)},
        { SurfaceType.Plate, new Surface(4, 5, 4)},
        { SurfaceType.Grass, new Surface(7, 8, 6)}
    };
    #endregion

    void Awake()
    {
        groundDetectionOrigin = transform;
    }

    #region Detect ground
    public static void DetectGround() //FOOTSTEPS
    {
        if (Physics.Raycast(groundDetectionOrigin.position, -groundDetectionOrigin.up, out RaycastHit hit,
            groundDetectionRange, groundDetectionLayerMask, QueryTriggerInteraction.Ignore))
        {
            // Nothing plays for tags that match no SurfaceType name, or for calls made while the
            // cooldown is on.
            if (System.Enum.TryParse(hit.collider.tag, out SurfaceType surfaceType) && cooldown == false)
            {
                InteractionAudio.Instance.PlayFootstepServerRpc(hit.point, surfaces[surfaceType].Value, isRunning);
                CoroutineCaller.Instance.StartNewCoroutine(Cooldown());
            }
        }
    }

    /// <summary>
    /// isRunning fixes the wait length when the cooldown starts, and the wait runs in scaled time:
    /// 0.56 s walking or 0.34 s running.
    /// </summary>
    static IEnumerator Cooldown()
    {
        cooldown = true;

        if (isRunning)
        {
            yield return new WaitForSeconds(timeStepBetweenFootstepsInRun);
        }
        else
        {
            yield return new WaitForSeconds(timeStepBetweenFootsteps);
        }

        cooldown = false;
    }
    #endregion Detect ground

    #region Feet InAir
    public static void FootstepInAir(Vector3 pos) => InteractionAudio.Instance.PlayJumpServerRpc(pos, GetCurrentSufaceID());
    public static void FootstepFall(Vector3 pos) => InteractionAudio.Instance.PlayFallServerRpc(pos, GetCurrentSufaceID());
    #endregion Feet InAir

    #region Weather
    /// <summary>
    /// Returns 0 when nothing is hit within range or the tag is unknown, which is the same value
    /// Concrete has in sun.
    /// </summary>
    public static float GetCurrentSufaceID()
    {
        if (Physics.Raycast(groundDetectionOrigin.position, -groundDetectionOrigin.up, out RaycastHit hit,
            groundDetectionRange, groundDetectionLayerMask, QueryTriggerInteraction.Ignore))
        {
            return GetSurfaceID(hit.collider.tag);
        }
        return 0;
    }

    public static float GetSurfaceID(string tag)
    {
        if (System.Enum.TryParse(tag, out SurfaceType surfaceType))
        {
            return surfaces[surfaceType].Value;
        }
        return 0;
    }
    #endregion Weather
    public static void SetRain()
    {
        currentWeather = Weather.Rain;
        foreach (var item in surfaces.Values)
        {
            item.SetRain();
        }
    }

    public static void SetSun()
    {
        currentWeather = Weather.Sun;
        foreach (var item in surfaces.Values)
        {
            item.SetSun();
        }
    }

    public static void SetSnow()
    {
        currentWeather = Weather.Snow;
        foreach (var item in surfaces.Values)
        {
            item.SetSnow();
        }
    }

    public static void SetRun(bool state)
    {
        isRunning = state;
    }
}
