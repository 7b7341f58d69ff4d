/// <summary>
/// Declares five connection states as plain enum values numbered 0 to 4.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}
