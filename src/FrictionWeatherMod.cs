/*
 * Global friction and brake multipliers shared as static fields, both starting at 1.
 */
using NaughtyAttributes;
using UnityEngine;

public static class FrictionWeatherMod
{
    public static float FrictionValue = 1;
    public static float BrakesValue = 1;
}
