/// <summary>
/// Defines a method that a MonoBehaviour should implement if it wants to be able to 
/// send and receive serialization updates from PUN.
/// </summary>
public interface IPunObservable
{
    /// <summary>
    /// The same method both writes and reads, so values must be read in the order they were
    /// written.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
