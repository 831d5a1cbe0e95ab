using FMODUnity;
using UnityEngine;

/// <summary>
/// Builds the scene as the engine loads one: GameObjects made inactive, components added, serialized
/// fields set, then activated so that Awake runs.
/// </summary>
public static class Scene
{
    public static readonly string[] AudioEvents =
    {
        "footstepsEvent", "pickUpEvent", "bollardHitEvent", "suitcaseHitEvent", "suitcaseItemHitEvent",
        "luggageLoaderBeltStartEvent", "luggageLoaderBeltStopEvent", "luggageLoaderBeltLoopEvent",
        "luggageLoaderLiftUp", "luggageLoaderLiftDown", "jumpEvent", "fallEvent", "walkaroundItemCompleateEvent"
    };

    /// <summary>
    /// The events that the game's banks would hold, each "event:/" and its field's name, 1 s long.
    /// </summary>
    public static void LoadEvents()
    {
        foreach (var field in AudioEvents)
        {
            RuntimeManager.LoadEvent("event:/" + field, 1000);
        }
    }

    public static InteractionAudio BuildManager()
    {
        var manager = new GameObject("Manager");
        manager.SetActive(false);
        manager.AddComponent<CoroutineCaller>();
        var audio = manager.AddComponent<InteractionAudio>();
        foreach (var field in AudioEvents)
        {
            Engine.SetField(audio, field, new FmodEvent(new EventReference { Path = "event:/" + field }, default));
        }
        Engine.SetField(audio, "maxBollardHitSoundAtSpeed", 10f);
        Engine.SetField(audio, "maxSuitcaseHitSoundAtSpeed", 5f);
        Engine.SetField(audio, "maxSuitcaseItemHitSoundAtSpeed", 2f);
        manager.SetActive(true);
        return audio;
    }

    public static Transform BuildPlayer(Vector3 position)
    {
        var player = new GameObject("Player");
        player.SetActive(false);
        player.transform.position = position;
        player.AddComponent<FootstepsSystem>();
        player.SetActive(true);
        return player.transform;
    }

    /// <summary>
    /// A ground box 2 wide and 1 high whose top lies at height 0, centred on x.
    /// </summary>
    public static GameObject BuildGround(string tag, float x)
    {
        var ground = new GameObject(tag + " ground") { tag = tag };
        ground.transform.position = new Vector3(x, -0.5f, 0);
        ground.transform.lossyScale = new Vector3(2, 1, 2);
        ground.AddComponent<BoxCollider>();
        return ground;
    }
}
