/// <summary>
/// Items define if and how the PhotonView's owner can be changed after instantiation.
/// </summary>
public enum OwnershipOption
{
    /// <summary>Fixed owner of PhotonView.</summary>
    Fixed,
    /// <summary>May be taken away from current owner.</summary>
    Takeover,
    /// <summary>Current owner needs to give you ownership.</summary>
    Request
}
