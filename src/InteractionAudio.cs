/*
 * Central player of gameplay sounds, reached through the static Instance set in Awake. Each
 * ServerRpc method forwards its arguments straight to the matching private ClientRpc method. That
 * method sets FMOD parameters such as Surface and ForceParameter and plays the event at a
 * position. Footsteps and the luggage loader loops reuse instances created in Awake, while jump,
 * fall, impact and pick-up sounds are one-shots built per call. Surface values come from
 * FootstepsSystem, either passed in or looked up from a collision tag.
 */
using UnityEngine;

public class InteractionAudio : MonoBehaviour
{
    public static InteractionAudio Instance;

    [SerializeField] private FmodEvent footstepsEvent;
    [SerializeField] private FmodEvent pickUpEvent;
    [SerializeField] private FmodEvent bollardHitEvent;
    [SerializeField] private FmodEvent suitcaseHitEvent;
    [SerializeField] private FmodEvent suitcaseItemHitEvent;
    [SerializeField] private FmodEvent luggageLoaderBeltStartEvent;
    [SerializeField] private FmodEvent luggageLoaderBeltStopEvent;
    [SerializeField] private FmodEvent luggageLoaderBeltLoopEvent;
    [SerializeField] private FmodEvent luggageLoaderLiftUp;
    [SerializeField] private FmodEvent luggageLoaderLiftDown;
    [SerializeField] private FmodEvent jumpEvent;
    [SerializeField] private FmodEvent fallEvent;
    [SerializeField] private FmodEvent walkaroundItemCompleateEvent;

    [SerializeField] private float maxBollardHitSoundAtSpeed;
    [SerializeField] private float maxSuitcaseHitSoundAtSpeed;
    [SerializeField] private float maxSuitcaseItemHitSoundAtSpeed;

    void Awake()
    {
        Instance = this;

        // Play refuses an uninitialized event, so events played through Play are initialized here.
        // The events left out (pick-up, belt start and stop, jump, fall, walkaround) are used only
        // through one-shot calls, which create their own instances.
        footstepsEvent.Initialize();
        bollardHitEvent.Initialize();
        suitcaseHitEvent.Initialize();
        suitcaseItemHitEvent.Initialize();
        luggageLoaderBeltLoopEvent.Initialize();
        luggageLoaderLiftUp.Initialize();
        luggageLoaderLiftDown.Initialize();
    }

    public void PlayFootstepServerRpc(Vector3 v, float surface, bool isRunning) => PlayFootstepClientRpc(v, surface, isRunning);

    /// <summary>
    /// One shared instance serves every step: each call sets Walk_Run to 1 when running or 0 when
    /// walking, sets Surface, moves the event to the step position and plays it.
    /// </summary>
    private void PlayFootstepClientRpc(Vector3 v, float surface, bool isRunning)
    {
        footstepsEvent.SetParameter("Walk_Run", isRunning ? 1 : 0);
        footstepsEvent.SetParameter("Surface", surface);
        footstepsEvent.Set3DAttributes(v);
        footstepsEvent.Play();
    }

    public void PlayJumpServerRpc(Vector3 v, float surface) => PlayJumpClientRpc(v, surface);

    private void PlayJumpClientRpc(Vector3 v, float surface)
    {
        PlayOneShotWithParameters(jumpEvent, v,
            ("Surface", surface));
    }

    public void PlayWalkaroundItemCompleate(Vector3 v) => walkaroundItemCompleateEvent.PlayOneShoot(v);

    public void PlayFallServerRpc(Vector3 v, float surface) => PlayFallClientRpc(v, surface);

    private void PlayFallClientRpc(Vector3 v, float surface)
    {
        PlayOneShotWithParameters(fallEvent, v,
            ("Surface", surface));
    }

    #region Miscellaneous
    public void PickUp(Vector3 v)
    {
        pickUpEvent.PlayOneShoot(v);
    }

    public void BollardHitServerRpc(Vector3 v, float speed, string collisionTag) => BollardHitClientRpc(v, speed, collisionTag);
    

    private void BollardHitClientRpc(Vector3 v, float speed, string collisionTag)
    {
        // ForceParameter scales speed against the configured maximum onto 0 to 1000 and caps it at
        // 998. With maximum 10, speed 5 gives 500 and speed 20 gives 998. Surface comes from the
        // collision tag.
        PlayOneShotWithParameters(bollardHitEvent, v, 
            ("ForceParameter", Mathf.Min(998, (speed / maxBollardHitSoundAtSpeed) * 1000)),
            ("Surface", FootstepsSystem.GetSurfaceID(collisionTag)));
    }

    public void SuitcaseHitServerRpc(Vector3 v, float speed, string collisionTag) => SuitcaseHitClientRpc(v, speed, collisionTag);
    

    private void SuitcaseHitClientRpc(Vector3 v, float speed, string collisionTag)
    {
        if (suitcaseHitEvent == null) return;

        PlayOneShotWithParameters(suitcaseHitEvent, v, 
            ("ForceParameter", Mathf.Min(998, (speed / maxSuitcaseHitSoundAtSpeed) * 1000)),
            ("Surface", FootstepsSystem.GetSurfaceID(collisionTag)));
    }

    public void SuitcaseItemHitServerRpc(Vector3 v, float speed, string collisionTag) => SuitcaseItemHitClientRpc(v, speed, collisionTag);


    private void SuitcaseItemHitClientRpc(Vector3 v, float speed, string collisionTag)
    {
        if (suitcaseItemHitEvent == null) return;

        PlayOneShotWithParameters(suitcaseItemHitEvent, v, 
            ("ForceParameter", Mathf.Min(998, (speed / maxSuitcaseItemHitSoundAtSpeed) * 1000)),
            ("Surface", FootstepsSystem.GetSurfaceID(collisionTag)));
    }

    /// <summary>
    /// FmodEvent reports false only for an empty event path, and the log names this object.
    /// </summary>
    void PlayOneShotWithParameters(FmodEvent fmod, Vector3 position, params (string, float)[] parameters)
    {
        if(!fmod.PlayOneShotWithParameters(position, parameters))
        {
            Debug.LogError("Missing FMOD event " + gameObject);
        }
    }
    #endregion Miscellaneous

    /// <summary>
    /// The start sound plays once at the belt's position, while the loop follows the transform
    /// until StopLuggageBelt.
    /// </summary>
    public void StartLuggageBelt(Transform t)
    {
        luggageLoaderBeltStartEvent.PlayOneShoot(t.position);
        luggageLoaderBeltLoopEvent.AttachToTransfrom(t);
        luggageLoaderBeltLoopEvent.Play();
    }

    public void StopLuggageBelt(Transform t)
    {
        luggageLoaderBeltStopEvent.PlayOneShoot(t.position);
        // Stop() without a mode uses STOP_MODE.IMMEDIATE, so the loop ends at once rather than
        // fading out.
        luggageLoaderBeltLoopEvent.Stop();
    }

    public void StartLuggageLoaderLiftUp() => luggageLoaderLiftUp.Play();

    public void StopLuggageLoaderLiftUp() => luggageLoaderLiftUp.Stop();

    public void StartLuggageLoaderLiftDown() => luggageLoaderLiftDown.Play();

    /// <summary>
    /// Both lift loops are attached to the given transform so they sound from its position.
    /// </summary>
    public void AttachLuggageLoaderLiftAudio(Transform t)
    {
        luggageLoaderLiftUp.AttachToTransfrom(t);
        luggageLoaderLiftDown.AttachToTransfrom(t);
    }

    public void StopLuggageLoaderLiftDown() => luggageLoaderLiftDown.Stop();

    /// <summary>
    /// Plays an event by its path string, independent of the serialized events above.
    /// </summary>
    public void PlayOneShootAudio(string audio, Vector3 v)
    {
        FMODUnity.RuntimeManager.PlayOneShot(audio, v);
    }
}
