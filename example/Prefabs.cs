using UnityEngine;

/// <summary>The Resources prefabs, built in code.</summary>
public static class Prefabs
{
    public static void Register()
    {
    }
}
