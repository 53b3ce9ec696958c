/*
 * Holds an ordered list of layers and passes each lifecycle and render call to every layer in list
 * order. Index 0 is taken as the collision tile layer. InitLayers finds the game object layer or
 * appends one, and Render draws through it. Init records the distinct tileset animation groups
 * that tile layers use, resets those shared entries in TileLayerAnimationSettings.ANIMATIONS and
 * forces a lookup refresh. Tick then advances each recorded group once, after ticking the layers.
 * Rendering derives a scroll ratio from the camera and the collision layer size, and every layer
 * uses that ratio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Paris.Game;
using Paris.Game.Data;
using Paris.System;
using Paris.System.Utilities;
using Paris.Engine.Scene;
using Paris.Engine;
using System.Xml.Serialization;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.System.Helper;
using Paris.Engine.System.Serializer;


namespace Paris.Engine.Graphics.Playfield
{
    /// <summary>
    /// This class allows to construct the playfield
    /// This class is supposed to be serailized and written into a XML
    /// </summary>
    [XmlInclude(typeof(TileLayer)),
     XmlInclude(typeof(Layer)),
     XmlInclude(typeof(GameObjectLayer))
    ]
    public class Playfield
    {
        private static readonly Color COL_COLOR = new Color(255, 255, 255, 70);

        //! list of layers for that playfield
        protected List<Layer>   m_layerList = new List<Layer>();
 
        //! gameobject layer if we find one
        private GameObjectLayer m_gameObjectLayer = null;
        //! true if the playfield has a minimap
        private bool            m_bHasMinimap = false;

        //! List of all tile anim
        private List<int> m_tilesetAnimations = new List<int>();
        //-----------------------------------------------------//
        //-----------------------------------------------------//
        //! Constructor
        //-----------------------------------------------------//
        public Playfield()
        {
        }

        /// <summary>
        /// When i_bNew is true a collision tile layer goes in at index 0, which is where
        /// CollisionLayer looks; with false the list starts empty.
        /// </summary>
        public Playfield(bool i_bNew)
        {
            if (i_bNew)
            {
                // create the collision layer
                TileLayer l_layer = new TileLayer(i_bNew);
                l_layer.TilesetFilename = "Editor\\collisionkit";
                l_layer.Description = "Collision";
                m_layerList.Add(l_layer);
            }
        }


        //------------------------------------------------------//
        //------------------------------------------------------//
        //! Get the list of layers
        //------------------------------------------------------//
        public List<Layer> LayerList
        {
            get { return m_layerList; }
            set { m_layerList = value; }
        }

        //return the collisionlayer (is the first in the list)
        [XmlIgnore]
        public TileLayer CollisionLayer
        {
            // The cast assumes index 0 is a TileLayer: an empty list throws
            // ArgumentOutOfRangeException and any other layer type throws InvalidCastException.
            get { return (TileLayer)m_layerList[0]; }
        }

        //return the gameobjectLayer if there is one
        [XmlIgnore]
        public GameObjectLayer GOLayer
        {
            get { return m_gameObjectLayer; }
        }

        //! Specify if that playfield has a minimap
        public bool HasMiniMap
        {
            get { return m_bHasMinimap; }
            set { m_bHasMinimap = value; }
        }

        //------------------------------------------------------//
        //------------------------------------------------------//
        //! get the tile layer
        //------------------------------------------------------//
        public TileLayer GetTileLayer(int i_iLayerID)
        {
            // Only the upper bound is tested, so a negative ID is passed to the list indexer. An
            // ID past the end, or one pointing at a non-tile layer, gives null.
            if (i_iLayerID < m_layerList.Count)
            {
                if (m_layerList[i_iLayerID] is TileLayer)
                {
                    return (TileLayer)m_layerList[i_iLayerID];
                }
            }
            return null;
        }

        //------------------------------------------------------//
        //------------------------------------------------------//
        //! Init the playfield
        //------------------------------------------------------//
        public virtual void Init()
        {
            foreach (Layer l_layer in LayerList)
            {
                l_layer.Init();
            }
            // The distinct animation groups must be gathered first, because UpdateTileAnimations
            // ticks only the groups held in m_tilesetAnimations.
            PopulateTileSetAnimations();
            //Force tile anim pos lookup update
            UpdateTileAnimations(0, true);
        }

        /// <summary>
        /// Each tile layer whose AnimationGroup is not the TilesetAnims.Count sentinel gets that
        /// group as its TileAnimationID. A group's shared entries are reset only the first time it
        /// is met. For example, layers with groups 2, 2 and Count record just [2], and group 2 is
        /// reset once.
        /// </summary>
        private void PopulateTileSetAnimations()
        {

            m_tilesetAnimations.Clear();
            //Get all animations and reset it
            foreach (Layer l_layer in LayerList)
            {
                if (l_layer is TileLayer)
                {
                    TileLayer l_tileLayer = (TileLayer)l_layer;

                    TilesetAnims l_anim = l_tileLayer.AnimationGroup;

                    if (l_anim != TilesetAnims.Count)
                    {
                        l_tileLayer.TileAnimationID = (int)l_anim;

                        // Several layers can share a group, and these animation entries are
                        // static. Checking first keeps each group to one reset here and one tick
                        // per UpdateTileAnimations call.
                        if (!m_tilesetAnimations.Contains((int)l_anim))
                        {
                            m_tilesetAnimations.Add((int)l_anim);

                            for (int i = 0; i < TileLayerAnimationSettings.ANIMATIONS[(int)l_anim].Length; ++i)
                            {
                                TileLayerAnimationSettings.ANIMATIONS[(int)l_anim][i].Reset();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The loop does not break, so when several GameObjectLayers exist the last one in the list
        /// is kept. If none exists, a new one is appended at the end of LayerList, which changes
        /// the list's count.
        /// </summary>
        public virtual void InitLayers()
        {
            //Need to be Called By derived class

            //find the game object layer
            foreach (Layer l_layer in LayerList)
            {
                if (l_layer is GameObjectLayer)
                {
                    m_gameObjectLayer = ((GameObjectLayer)l_layer);
                }
            }

            //create game object layer if not exist
            if (m_gameObjectLayer == null)
            {
                m_gameObjectLayer = new GameObjectLayer();
                m_gameObjectLayer.Description = "Game Object Layer";
                m_layerList.Add(m_gameObjectLayer);
            }
        }

        //------------------------------------------------------//
        //------------------------------------------------------//
        //! Load the playfield
        //------------------------------------------------------//
        public virtual void Load()
        {
            foreach (Layer l_layer in LayerList)
            {
                l_layer.Load();
            }
        }

        //------------------------------------------------------//
        //------------------------------------------------------//
        //! tick the playfield
        //! @params : i_fDeltaTime
        //------------------------------------------------------//
        public virtual void Tick(float i_fDeltaTime)
        {
            //tick the layers
            foreach (Layer l_layer in LayerList)
            {
                l_layer.Tick(i_fDeltaTime);
            }
            // Animations advance after every layer has ticked, and only once per distinct group,
            // so layers that share a group stay in step.
            UpdateTileAnimations(i_fDeltaTime, false);
        }

        //Update tile animations
        public void UpdateTileAnimations(float i_fDeltaTime, bool i_bUpdateLookup)
        {
            //Update lookup if needed
            if (i_bUpdateLookup)
            {
                // With i_bUpdateLookup set, each tile layer rebuilds its tile-animation position
                // lookup before the shared groups are ticked; Init passes true with a zero delta.
                foreach (Layer l_layer in LayerList)
                {
                    if (l_layer is TileLayer)
                    {
                        TileLayer l_tileLayer = (TileLayer)l_layer;

                        l_tileLayer.UpdateTileAnimPosLookup();
                    }
                }
            }
            //Get all animations and tick it
            foreach (int j in m_tilesetAnimations)
            {
                foreach (TileLayer.TileAnimInfo l_animInfo in TileLayerAnimationSettings.ANIMATIONS[j])
                {
                    l_animInfo.Tick(i_fDeltaTime);
                }
            }
        }

        //------------------------------------------------------//
        //------------------------------------------------------//
        //! post tick the playfield
        //! @params : i_fDeltaTime
        //------------------------------------------------------//
        public virtual void PostTick(float i_fDeltaTime)
        {
            //post tick the layers
            foreach (Layer l_layer in LayerList)
            {
                l_layer.PostTick(i_fDeltaTime);
            }
        }


        //------------------------------------------------------//
        //------------------------------------------------------//
        //! Uninit the playfield
        //------------------------------------------------------//
        public virtual void Uninit()
        {
            //uninit the layers
            foreach (Layer l_layer in LayerList)
            {
                l_layer.Uninit();
            }
        }

        //------------------------------------------------------//
        //------------------------------------------------------//
        //! reset the playfield
        //------------------------------------------------------//
        public virtual void Reset()
        {
            foreach (Layer l_layer in LayerList)
            {
                l_layer.Reset();
            }
        }

        //! reset the tile animations
        public void ResetTileAnimations()
        {
            //Get all animations and reset it
            foreach (int j in m_tilesetAnimations)
            {
                // Only the groups recorded by the last PopulateTileSetAnimations are reset, so
                // before Init has run this does nothing.
                foreach (TileLayer.TileAnimInfo l_animInfo in TileLayerAnimationSettings.ANIMATIONS[j])
                {
                    l_animInfo.Reset();
                }
            }
        }

 

        //! get the position ratio between the MainCamera and the collision layer

        public Vector2 GetMainLayerPosRatio(GameCamera2d i_camera)
        {
            // A null camera gives a zero ratio, which is the same value as a view parked at the
            // map's top-left corner.
            if (i_camera != null)
            {
                Vector2 l_vMapCameraPos = i_camera.Position2D;
                // The visible world size is the camera size divided by zoom; for example, 1280x720
                // at zoom 2 shows 640x360.
                Vector2 l_vScreenSize = i_camera.Size / i_camera.Zoom;

                // The ratio is camera position divided by (map size minus view size). It is 0 at
                // the left or top edge and 1 when the view touches the far edge. Example: a map
                // 2000 wide, a view 640 wide and camera X 680 give 680 / 1360 = 0.5.
                Vector2 l_vMapSize = CollisionLayer.Size * CollisionLayer.TileScale;
                Vector2 l_vMapDelta = l_vMapSize - l_vScreenSize;
                Vector2 l_vLayerPosRatio = Vector2.Zero;
                // When the map is no larger than the view on an axis, the delta is zero or
                // negative, so that axis is left at 0 instead of dividing by it.
                if (l_vMapDelta.X > 0)
                    l_vLayerPosRatio.X = l_vMapCameraPos.X / l_vMapDelta.X;
                if (l_vMapDelta.Y > 0)
                    l_vLayerPosRatio.Y = l_vMapCameraPos.Y / l_vMapDelta.Y;
                return l_vLayerPosRatio;
            }
            return Vector2.Zero;
        }

        //! Render the playfield
        public virtual void Render()
        {
            // Passing -1 draws every layer from index 1 up at full colour.
            Render(-1);
        }

        /// <summary>
        /// Draw order is: game objects under the playfield, then layers 1 to n-1, then the
        /// collision layer at index 0 on top with alpha 160, then game objects over the playfield.
        /// Any layer other than i_currentLayer is drawn with alpha 70, so the selected layer stands
        /// out.
        /// </summary>
        public virtual void Render(int i_currentLayer)
        {
            // Scene2d.Active must exist here, and GOLayer must already have been set by
            // InitLayers, because both are dereferenced without a check.
            Vector2 l_vLayerPosRatio = GetMainLayerPosRatio(Scene2d.Active.CurrentCamera);


            GOLayer.Render(l_vLayerPosRatio, PrioritySettings.Priority.UnderPlayfield);

            // The loop starts at 1 because the collision layer at index 0 is drawn separately
            // after the others, so it sits above them.
            for (int i = 1; i < m_layerList.Count; ++i)
            {
                if (i == i_currentLayer || i_currentLayer == -1)
                {
                    m_layerList[i].Render(l_vLayerPosRatio);
                }
                else
                {
                    Color l_color = Color.White;
                    l_color.A = 70;

                    m_layerList[i].Render(l_vLayerPosRatio, l_color);
                }
            }
            // The collision layer gets its own fixed alpha of 160, and it uses that even when
            // i_currentLayer selects index 0.
            m_layerList[0].Render(l_vLayerPosRatio, new Color(255, 255, 255, 160));

            GOLayer.Render(l_vLayerPosRatio, PrioritySettings.Priority.OverPlayfield);
        }

        //! Render the minimap
        public void RenderMinimap(Rectangle i_vZone, float i_fRatio)
        {
            foreach (Layer l_layer in LayerList)
            {
                l_layer.RenderMinimap(i_vZone, i_fRatio);
            }
        }


        //! render the debug
        public void RenderDebug()
        {
            foreach (Layer l_layer in LayerList)
            {
                l_layer.RenderDebug();
            }
        }


        //! Render the playfield in the editor
        public void RenderEditor()
        {
            // Unlike Render, this visits index 0 in normal list order, and every layer is drawn
            // with no tint or ratio.
            for (int i = 0; i < m_layerList.Count; ++i)
            {
                m_layerList[i].RenderEditor();
            }
        }

        #region Editor only

        //! Delete a layer
        public void DeleteLayer(int layerId)
        {
            // Removing a layer shifts every later index down by one. Removing index 0 makes the
            // next layer the one CollisionLayer reads.
            Assert.Throw(layerId < m_layerList.Count, "Trying to delete invalid layer");
            m_layerList.RemoveAt(layerId);
        }

        #endregion
    }
}
