/// <summary>Affects how verbose PUN is with its debug log output.</summary>
public enum PhotonLogLevel
{
    /// <summary>Shows only errors. Anything that is clearly unexpected.</summary>
    ErrorsOnly,

    /// <summary>Adds information about state updates. Useful to see when update get sent and received.</summary>
    Informational,

    /// <summary>Adds information about every operation, it's response and every event sent and received. Use this for troubleshooting.</summary>
    Full
}
