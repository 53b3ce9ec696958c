using Paris.Engine.GameObject;
using Paris.Engine.Physic;
namespace Paris.Engine
{
    public class Actor2d : AnimatedGameObject
    {
        public RigidBody BodyComponent { get; set; }
    }
}
