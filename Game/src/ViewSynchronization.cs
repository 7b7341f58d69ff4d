/// <summary>Synchronization modes of a PhotonView.</summary>
public enum ViewSynchronization
{
    /// <summary>
    /// Off is 0, the value of an unset field.
    /// </summary>
    Off,
    ReliableDeltaCompressed,
    Unreliable,
    UnreliableOnChange,
}
