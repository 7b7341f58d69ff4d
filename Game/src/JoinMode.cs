using ExitGames.Client.Photon;


/// <summary>Optional mode that defines how a room will be joined.</summary>
public enum JoinMode : byte
{
    /// <summary>Regular join: the room must already exist.</summary>
    Default,

    /// <summary>Create the room if it does not exist. No room properties can be defined if the room already exists.</summary>
    CreateIfNotExists,

    /// <summary>Joins the room, or re-joins it if this client was in it before.</summary>
    JoinOrRejoin,

    /// <summary>Join a room you have joined before (as player or spectator). If the room does not exist anymore (empty for too long), the re-join fails.</summary>
    RejoinOnly,
}
