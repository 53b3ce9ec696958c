using System.Collections.Generic;

namespace Paris.Engine.Physic
{
    /// <summary>
    /// A game object that owns several rigid bodies besides its own.
    /// </summary>
    public interface IObjectWithMultipleBodyComponents
    {
        List<RigidBody> BodyComponents { get; }
    }
}
