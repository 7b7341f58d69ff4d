/// <summary>
/// Values are explicit (0 and 10), so adding members does not shift them.
/// </summary>
public enum EncryptionMode
{
    /// <summary>Encryption of the message payloads.</summary>
    PayloadEncryption = 0,
    
    /// <summary>Encryption of the UDP datagrams.</summary>
    DatagramEncryption = 10,
}
