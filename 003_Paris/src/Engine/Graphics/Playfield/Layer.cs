/*
 * Base class for one playfield layer: it holds an editor-visible description and hidden flag, and
 * gives subclasses empty virtual lifecycle and render hooks to override. The nested content reader
 * fills Description and then Hidden from the binary content stream. Name mirrors Description and
 * is kept out of XML and the property grid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;


namespace Paris.Engine.Graphics.Playfield
{
    public class Layer
    {

        // Default constructor
        public Layer() {}

        /// <summary>
        /// The copy constructor copies nothing, so the new layer keeps the default empty
        /// description and Hidden false.
        /// </summary>
        public Layer(Layer i_referenceLayer){}

        // Description category in editor
        [global::System.ComponentModel.Category("General")]
        public string Description 
        { 
            get { return m_description; } 
            set { m_description = value; } 
        }

        // Hidden category in editor
        [global::System.ComponentModel.Category("General")]
        public bool Hidden 
        { 
            get { return m_hidden; } 
            set { m_hidden = value; } 
        }

        [global::System.ComponentModel.Browsable(false), XmlIgnore]
        public string Name { get { return Description; } }

        public class LayerReader : ContentTypeReader<Layer>
        {
            protected override Layer Read(ContentReader input, Layer existingInstance)
            {
                Layer layer = existingInstance;

                // With no instance to fill, the reader builds a TileLayer, so a layer loaded this
                // way is always a tile layer.
                if (layer == null)
                {
                    layer = new TileLayer();
                }

                // Fields are read in stream order, a string and then a boolean, so the content
                // data must store them in that order.
                layer.Description = input.ReadString();
                layer.Hidden = input.ReadBoolean();

                return layer;
            }
        }

        public virtual void Init() { }

        public virtual void Load() { }

        public virtual void Tick(float i_fDeltaTime) { }

        public virtual void PostTick(float i_fDeltaTime) { }

        public virtual void Uninit() { }

        public virtual void Reset() { }

        public virtual void Render(Vector2 i_vLayerPosRatio) { }

        public virtual void RenderMinimap(Rectangle i_vZone, float i_fRatio) { }

        public virtual void Render(Vector2 i_vLayerPosRatio, Color i_color) { }

        public virtual void RenderDebug() { }


        public virtual void RenderEditor() { }

        // ----------------- M E M B E R - V A R S ---------------- //

        private bool        m_hidden  = false;
        private string      m_description = "";
    }
}
