/// <summary>
/// Declares three plain enum values, Auth, AuthOnce and AuthOnceWss, numbered 0 to 2.
/// </summary>
public enum AuthModeOption
{
    Auth,
    AuthOnce,
    AuthOnceWss
}
