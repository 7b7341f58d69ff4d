/// <summary>
/// Lists four internal join kinds, numbered 0 to 3, for room requests.
/// </summary>
internal enum JoinType
{
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom
}
