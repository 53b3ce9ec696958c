using Microsoft.Xna.Framework;
using Paris.Engine.Graphics.Animations;

namespace Paris.Engine.GameObject
{
    /// <summary>
    /// A game object drawn by an animator, which other objects (cutscenes) can move and animate.
    /// </summary>
    public interface IAnimatedGameObject
    {
        AnimatedObject2d Animator { get; }

        Vector3 Position { get; set; }
    }
}
