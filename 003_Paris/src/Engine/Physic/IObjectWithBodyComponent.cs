namespace Paris.Engine.Physic
{
    /// <summary>
    /// A game object that is not an Actor2d but owns a rigid body.
    /// </summary>
    public interface IObjectWithBodyComponent
    {
        RigidBody BodyComponent { get; }
    }
}
