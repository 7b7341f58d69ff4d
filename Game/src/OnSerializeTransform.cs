/// <summary>
/// Five choices of transform parts: position, rotation, scale, or combinations.
/// </summary>
public enum OnSerializeTransform
{
    OnlyPosition, 
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All
}
