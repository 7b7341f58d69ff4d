/// <summary>Used to define the target audience of a message. Others, MasterClient or All.</summary>
public enum ReceiverGroup : byte
{
    /// <summary>Everyone of the room, except oneself, will receive these messages.</summary>
    Others,

    /// <summary>A message for everyone reaches also the sender. All clients in a room will receive the message.</summary>
    All,

    /// <summary>Only the MasterClient of the room receives the message.</summary>
    MasterClient
}
