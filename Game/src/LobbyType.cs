using System;


/// <summary>Determines lobby behaviour (if any automatically joined lobby).</summary>
public enum LobbyType : byte
{
    /// <summary>Lobby Type Default.</summary>
    Default = 0,

    /// <summary>Lobby Type SqlLobby: use SQL filters instead of default Lobby properties.</summary>
    SqlLobby = 2,

    /// <summary>Lobby Type AsyncRandomLobby.</summary>
    AsyncRandomLobby = 3,
}
