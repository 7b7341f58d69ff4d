/// <summary>
/// Declares five movement states, Idle to Jumping, as plain values 0 to 4.
/// </summary>
public enum CharacterState
{
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping,
}
