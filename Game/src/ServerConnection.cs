/// <summary>Available server (types) for internal connection as client.</summary>
public enum ServerConnection
{
    /// <summary>Some operations (like Create/Join/JoinRandom room) must use the Master Server.</summary>
    MasterServer,

    /// <summary>Most operations are called on the Game Server (where the room is located).</summary>
    GameServer,
    
    /// <summary>Before you can use Photon, your app must authenticate with the Name Server.<br />It hands out the server address for the Master Server.</summary>
    /// <remarks>This is hidden away in the networking and not usually relevant for this API.</remarks>
    NameServer,
}
