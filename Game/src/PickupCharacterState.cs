/// <summary>
/// Mirrors CharacterState's five values, Idle to Jumping, as its own type.
/// </summary>
public enum PickupCharacterState
{
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping,
}
