using System.Linq;
using static Paris.Engine.Graphics.Playfield.GameObjectLayer;
using Microsoft.Xna.Framework;
using Paris.Engine.Scene;

namespace Paris.System.Helper
{
    /// <summary>
    /// Helper class to add game objects to the current active scene.
    /// </summary>
    public static class GameObjectSpawner
    {
        /// <summary>
        /// Create a game object from a gameObject template.
        /// </summary>
        /// <param name="i_sTemplateName">The name of the gameObject template file (xml file).</param>
        /// <param name="i_vPosition">The position of the gameObject in the world.</param>
        /// <returns>Return the gameObject that is created, or null when none could be.</returns>
        public static Engine.GameObject2d Spawn(string i_sTemplateName, Microsoft.Xna.Framework.Vector3 i_vPosition)
        {
            //Create a template
            GameObjectData go = new GameObjectData(i_sTemplateName, false);
            if (go.m_gameObject == null)
                return null;

            //Get the current scene.
            Scene2d currentScene = Paris.Engine.Scene.Scene2d.Active;

            //Add the gameObject in the layer list.
            currentScene.Playfield.GOLayer.AddGameObject(go.m_gameObject);

            //Set its position.
            go.m_gameObject.Position = i_vPosition;

            //INIT its properties, they are all setto 0.
            go.m_gameObject.Init();

            //Set all properties from xml and start building.
            go.m_gameObject.Reset();

            //Continue building
            go.m_gameObject.Load();

            // Scene2d.Active must be set before calling. The object is added to the layer before
            // Position, Init, Reset and Load run. The object returned is already in the scene, so
            // it needs no further add.
            return go.m_gameObject;
        }


    }
}
