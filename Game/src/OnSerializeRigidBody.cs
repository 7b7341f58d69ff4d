/// <summary>
/// Chooses rigidbody velocity, angular velocity, or both; values 0 to 2.
/// </summary>
public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All,
}
