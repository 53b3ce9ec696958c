/*
 * Base for scene objects: it holds a position with a dirty flag and a remembered initial position,
 * plus parent/child links through which children follow the parent's movement. It also resolves
 * render priority from instance and class settings and remembers recent damage IDs so a hit is not
 * applied twice. Through reflection it reads and writes properties tagged with
 * GameObjectAttributes, for saving, the editor and copy-paste. Setters may run before Init, and
 * every Position set before Init also becomes the initial position. Init then fixes the priority,
 * Reset restores the start state, and Uninit unlinks and unregisters the object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using NLog;
using Paris.Damage;
using Paris.Engine.Context;
using Paris.Engine.GameObject;
using Paris.Engine.Graphics;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.TypeConverters;
using Paris.Engine.Types;
using Utils = Paris.Engine.System.TypeConverters.Utils;

namespace Paris.Engine
{
    [JsonObject]
    [global::System.Xml.Serialization.XmlInclude(typeof (Vector3))]
    [global::System.Xml.Serialization.XmlInclude(typeof (Rectangle))]
    [global::System.Xml.Serialization.XmlInclude(typeof (List<Vector2>))]
    [global::System.Xml.Serialization.XmlInclude(typeof (List<Rectangle>))]
    [global::System.Xml.Serialization.XmlInclude(typeof (List<PropertyVector2>))]
    [global::System.Xml.Serialization.XmlInclude(typeof (List<Vector3>))]
    [global::System.ComponentModel.TypeConverter(typeof (GameObject2dConverter))]
    public class GameObject2d : ParisObject
    {
        /// <summary>
        /// Size of the damage-ID ring buffer, so only the last eight processed hit IDs are
        /// remembered and a ninth overwrites the oldest.
        /// </summary>
        private const int MAX_HITS_SAVED = 8;
        private static Logger log = LogManager.GetCurrentClassLogger();
        private List<GameObject2d> m_child = new List<GameObject2d>();
        private bool m_bActive = true;
        private bool m_bDirty;
        /// <summary>
        /// Starts true, becomes false in Init and true again in Uninit.
        /// </summary>
        private bool m_bDisposed = true;
        private bool m_bHorizontalFlipped;
        private bool m_bInitialized;
        private bool m_bMarkForRemove;
        private bool m_bSelected;
        private bool m_bStartActive = true;
        private ClassPropertyInfo m_classPropertyInfo;
        private PrioritySettings.Priority m_classPriority = PrioritySettings.Priority.Default;
        private int m_iCurrentDmgPos;
        /// <summary>
        /// Parent this object follows; the parent lists this object in its Child list.
        /// </summary>
        private GameObject2d m_link;
        /// <summary>
        /// Filled only in editor mode while base scenes load, so ResetToBaseScene can reapply the
        /// loaded values later; the list is kept by reference.
        /// </summary>
        private List<PropertyData> m_baseSceneProperties;

        private bool m_bLocked;

        private bool m_bSendReliable;

        /// <summary>
        /// Parent position at the last UpdateLink or Link assignment, used to work out how far the
        /// parent has moved since.
        /// </summary>
        private Vector3 m_vLinkPreviousPos = Vector3.Zero;

        private Vector3 m_vPosition = Vector3.Zero;
        protected Vector3 m_vInitialPos = Vector3.Zero;

        private string m_sName = "";
        /// <summary>
        /// Until the first Reset writes -1 into each slot, every slot holds 0, so a damage ID of 0
        /// counts as already processed before then.
        /// </summary>
        private int[] m_hitsProcessed = new int[MAX_HITS_SAVED];
        /// <summary>
        /// Sector coordinates, refreshed only by PostTick and read by IsInReachOfSector.
        /// </summary>
        protected Vector2 m_vSectoPos = Vector2.Zero;
        private string m_sFilename = "";
        private string m_sObjectType = "";

        protected DamageInfo m_attackBoxDmgInfo = new DamageInfo();

        private bool m_bForceNetworkSync = true;
        private PrioritySettings.Priority m_instancePriority;
        /// <summary>
        /// Render priority cached by UpdatePriority and returned by GetRenderPriority.
        /// </summary>
        protected float m_fPriority;

        /// <summary>
        /// Each instance starts with its own GUID; Register replaces it and Unregister empties it.
        /// </summary>
        private Guid m_Id = Guid.NewGuid();

        public GameObject2d()
        {
            
        }

        ~GameObject2d()
        {
			// Unregister runs here as well, even when Uninit has already called it.
			Unregister ();
        }

        public string ClassName
        {
            get { return GetType().FullName; }
        }

        /// <summary>
        /// The class-scope property list is built on first read and cached until FlushPropertyList
        /// clears it. Its setter does not store the given object; it only applies the given
        /// ClassOptions values through InitProperties.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public ClassPropertyInfo GameObjectPropertyList
        {
            get
            {
                if (m_classPropertyInfo == null)
                {
                    //Class properties
                    m_classPropertyInfo = new ClassPropertyInfo();
                    m_classPropertyInfo.ClassOptions =
                        GetProperties(GameObjectAttributes.PropertyScope.Class, true);
                }

                return m_classPropertyInfo;
            }
            set { InitProperties(value.ClassOptions); }
        }

        public string Filename
        {
            get { return m_sFilename; }
            set { m_sFilename = value; }
        }

        public virtual GameRenderPriority.GamePriority GamePriority
        {
            get { return GameRenderPriority.GamePriority.BreakableObject; }
        }

        /// <summary>
        /// Excluded from copy-paste, so GetPropertiesForCopy never hands this ID to a pasted copy.
        /// </summary>
        [global::System.ComponentModel.Description("Unique Id of this instance, DO NOT MODIFY")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance,
            GameObjectAttributes.CopyPastePolicies.Excluded)]
        [global::System.ComponentModel.Category("Instance")]
        public Guid Id
        {
            get
            {
                // After Unregister empties the ID, the next read makes a fresh GUID, so this
                // getter never returns Guid.Empty.
                if (m_Id == Guid.Empty)
                {
                    return m_Id = Guid.NewGuid();
                }
                else
                {
                    return m_Id;
                }
            }
        }

        public bool ForceNetworkSync
        {
            get { return m_bForceNetworkSync; }
            set { m_bForceNetworkSync = value; }
        }

        public virtual bool SendReliable
        {
            get { return m_bSendReliable; }
            set { m_bSendReliable = value; }
        }

        public bool Disposed
        {
            get { return m_bDisposed; }
        }

        public String ObjectType
        {
            get { return m_sObjectType; }
            set { m_sObjectType = value; }
        }

        public bool Selected
        {
            get { return m_bSelected; }
			set { m_bSelected = value;}
        }

        public bool Locked
        {
            get { return m_bLocked; }
            set { m_bLocked = value; }
        }

        public virtual bool ShouldUpdateNetwork
        {
            get { return false; }
        }

        public virtual bool ShouldTick
        {
            get { return true; }
        }


        public Vector2 Position2D
        {
            get { return new Vector2(Position.X, Position.Y); }
            // Z is kept from the current position, and the set goes through Position, so Dirty and
            // the initial-position rule apply.
            set { Position = new Vector3(value.X, value.Y, Position.Z); }
        }

        [global::System.ComponentModel.Description("Gameobject Position")]
        [global::System.ComponentModel.Category("Instance")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        public virtual Vector3 Position
        {
            get
            {
                return m_vPosition;
            }
            set
            {
                // Dirty is raised only on a real change, while the initial position below is
                // recorded on every set before Init, even for an equal value. For example, setting
                // (5,5,0) before Init makes (5,5,0) the spot Reset returns to, and later sets no
                // longer change it.
                if (m_vPosition != value)
                {
                    m_vPosition = value;
                    Dirty = true;
                }

                if (!Initialized)
                {
                    m_vInitialPos = value;
                }
            }
        }

        public Vector3 InitialPosition
        {
            get { return m_vInitialPos; }
            set { m_vInitialPos = value; }
        }

        public bool MarkForRemove
        {
            get { return m_bMarkForRemove; }
            set { m_bMarkForRemove = value; }
        }

        public virtual bool IsFacingRight
        {
            get { return true; }
        }

        public virtual Vector2 PositionGameView
        {
            get
            {
                // Screen-relative position from the active scene's current camera, so it needs
                // Scene2d.Active to be set.
                return Position2D -
                       Scene2d.Active.CurrentCamera.Position2D;
            }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [global::System.ComponentModel.Description("Class priority. Instance has precedence when changed.")]
        [global::System.ComponentModel.Category("Class")]
        [global::System.ComponentModel.TypeConverter(typeof (EnumTypeConverter))]
        [EnumType(typeof (PrioritySettings.Priority))]
        public PrioritySettings.Priority ClassPriority
        {
            get { return m_classPriority; }
            set { m_classPriority = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.TypeConverter(typeof (EnumTypeConverter))]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Instance priority. Override class priority.")]
        [EnumType(typeof (PrioritySettings.Priority))]
        public PrioritySettings.Priority InstancePriority
        {
            get { return m_instancePriority; }
            set { m_instancePriority = value; }
        }

        public virtual PrioritySettings.Priority ObjectPriority
        {
            get
            {
                // The instance setting wins unless it is Default, then the class setting. For
                // example, instance Default with class X gives X, and both Default gives Default.
                if (m_instancePriority != PrioritySettings.Priority.Default)
                {
                    return m_instancePriority;
                }

                if (m_classPriority != PrioritySettings.Priority.Default)
                {
                    return m_classPriority;
                }

                return PrioritySettings.Priority.Default;
            }
        }

        [global::System.ComponentModel.Description("Gameobject Name")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        public virtual string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public GameObject2d Link
        {
            get { return m_link; }
            set
            {
                // Ownership of Child membership is kept on both sides here, so adding to or
                // removing from Child by hand skips the parent field.
                if (m_link != value)
                {
                    //remove ourself from our parent's child list.
                    if (m_link != null)
                    {
                        m_link.Child.Remove(this);
                    }

                    //set our new parent
                    m_link = value;

                    //let parent know about the link.
                    if (value != null)
                    {
                        m_link.Child.Add(this);
                    }
                }

                //for initial tick
                if (m_link != null)
                {
                    // The assertion only compares the new parent with that parent's own Link. The
                    // previous-position sample below is taken on every assignment, even when the
                    // parent is unchanged.
                    Paris.System.Utilities.Assert.Throw(m_link != m_link.Link, "Circular link");
                    m_vLinkPreviousPos = m_link.Position;
                }
            }
        }

        public virtual bool HasDynamicBoxes
        {
            get { return false; }
        }

        public bool Initialized
        {
            get { return m_bInitialized; }
        }

        public virtual bool Active
        {
            get { return m_bActive; }
            set
            {
                // The collision cache is invalidated only on a real change and only while a scene
                // is active; the flag is stored either way.
                if (m_bActive != value && Scene2d.Active != null)
                {
                    Scene2d.Active.CollisionManager.InvalidateCollisionCache(this);
                }

                m_bActive = value;
            }
        }

        [global::System.ComponentModel.Category("Instance")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Description("Disable object on start.")]
        public bool StartActive
        {
            // Read only by Reset outside editor mode, where it becomes the Active value.
            get { return m_bStartActive; }
            set { m_bStartActive = value; }
        }

        public bool Dirty
        {
            get { return m_bDirty; }
            set { m_bDirty = value; }
        }

        public List<GameObject2d> Child
        {
            get { return m_child; }
            set { m_child = value; }
        }

        public virtual bool IsTickedWhenNotReady
        {
            get
            {
                return false;
            }
        }

        public IEnumerable<GameObject2d> RecursiveChilren
        {
            get
            {
                m_child.SelectMany(x=> x.RecursiveChilren).Concat(new [] {this}).ToList();
				// Children are listed before their parent, depth first, and the sequence is
				// rebuilt each time it is enumerated. For example, P with child C whose child is D
				// yields D, C, P.
				return m_child.SelectMany(x=> x.RecursiveChilren).Concat(new [] { this });
            }
        }

        public virtual bool HorizontalFlipped
        {
            get { return m_bHorizontalFlipped; }
            set { m_bHorizontalFlipped = value; }
        }

        public override void Init()
        {
            base.Init();

            // Once m_bInitialized is true, the Position setter stops overwriting the initial
            // position.
            m_bDisposed = false;

            m_bInitialized = true;

            // The priority is computed here once. Changing InstancePriority or ClassPriority later
            // has no effect on m_fPriority until UpdatePriority runs again.
            UpdatePriority();
        }

        protected virtual void UpdatePriority()
        {
            PrioritySettings.Priority priority = ObjectPriority;
            // The two priority parts are added, and a negative sum is clamped to zero. For
            // example, a sum of -3 becomes 0.
            m_fPriority = Math.Max(0,PrioritySettings.GetRenderPriority(priority) + GameRenderPriority.GetRenderPriority(GamePriority));
        }

        public virtual void WritePacket(BinaryWriter i_packetWriter)
        {
            // The layout is X then Y, plus Z only in 3D builds, and ReadPacket must read the same
            // order and count.
            i_packetWriter.Write(Position.X);
            i_packetWriter.Write(Position.Y);

            if (Constants.IS_3D_GAME)
            {
                i_packetWriter.Write(Position.Z);
            }

            // Writing a packet clears the forced-sync request.
            ForceNetworkSync = false;
        }

        public virtual bool ReadPacket(BinaryReader i_packetReader)
        {
            if (Constants.IS_3D_GAME)
            {
                // The position goes through the Position setter, so Dirty is raised when it
                // changes. The method always returns true.
                Position = new Vector3(i_packetReader.ReadSingle(), i_packetReader.ReadSingle(),
                    i_packetReader.ReadSingle());
            }
            else
            {
                // In 2D builds Z is forced to 0 instead of keeping the current Z.
                Position = new Vector3(i_packetReader.ReadSingle(), i_packetReader.ReadSingle(), 0);
            }

            return true;
        }

        #region HardReset

        public virtual void Load()
        {
        }

        public virtual void Reset()
        {
            // In editor mode the object is made active regardless of StartActive.
            if (ContextManager.Singleton.EditorMode)
            {
                Active = true;
            }
            else
            {
                Active = StartActive;
            }

            HorizontalFlipped = false;

            ForceNetworkSync = false;
            
            //Reset damage id's
            for (int i = 0; i < MAX_HITS_SAVED; i++)
            {
                // -1 marks an empty slot. m_iCurrentDmgPos is not reset, so new IDs keep filling
                // from where the ring left off.
                m_hitsProcessed[i] = -1;
            }

            // The initial position is restored through the property, so Dirty is raised and
            // subclass overrides such as the animator move run.
            Position = m_vInitialPos;

            if (Scene2d.Active != null)
            {
                Scene2d.Active.CollisionManager.InvalidateCollisionCache(this);
            }
        }

        public void FlushPropertyList()
        {
            // The next read of GameObjectPropertyList rebuilds the cached class-scope list.
            m_classPropertyInfo = null;
        }

        #endregion

        #region Tick

        public virtual void Tick(float i_fDeltaTime)
        {
		}

        public virtual void PostTick(float i_fDeltaTime)
        {
            // Sector indices come from rounding position over sector size, and Math.Round rounds
            // halves to even by default. For example, with size 100, X=130 gives 1, X=150 gives 2
            // and X=250 gives 2.
            m_vSectoPos.X = (float) Math.Round(Position.X/Constants.GAME_SCENE_SECTOR_SIZE.X);
            m_vSectoPos.Y = (float) Math.Round(Position.Y/Constants.GAME_SCENE_SECTOR_SIZE.Y);
        }

        public bool IsInReachOfSector(Vector2 i_vSector)
        {
            return IsInReachOfSector(i_vSector, 1);
        }

        /// <summary>
        /// Reach is a square in sector units, so reach 1 accepts the 3x3 block around the sector
        /// from the last PostTick.
        /// </summary>
        public bool IsInReachOfSector(Vector2 i_vSector, int i_reach)
        {
            Vector2 diff = i_vSector - m_vSectoPos;
            return (Math.Abs(diff.X) <= i_reach && Math.Abs(diff.Y) <= i_reach);
        }

        public virtual bool OnCollision(RigidBody i_bodyContact)
        {
            return true;
        }

        public virtual void HasCollidedWith(RigidBody i_bodyContact)
        {
        }

        public virtual bool UpdateChildLink()
        {
            // Children are updated only when this object moved. Dirty is then cleared even with no
            // children, and the result says whether any child moved, so a caller can carry the
            // update further down.
            if (Dirty)
            {
                bool result = false;

                foreach (GameObject2d child in Child)
                {
                    if (child.UpdateLink())
                    {
                        result = true;
                    }
                }

                Dirty = false;

                return result;
            }

            return false;
        }

        public virtual bool UpdateLink()
        {
            if (m_link != null && m_link.Dirty)
            {
                // The child moves by the parent's change since the last sample, which keeps their
                // offset. For example, a parent going from (10,0,0) to (15,2,0) moves a child at
                // (20,5,0) to (25,7,0).
                Vector3 currentPos = m_link.Position;

                Vector3 diff = currentPos - m_vLinkPreviousPos;

                Position = Position + diff;

                m_vLinkPreviousPos = currentPos;

                // Returns Dirty, so the result is also true when the object was already dirty
                // before this move.
                return Dirty;
            }

            return false;
        }

        #endregion

        #region Uninit

        public override void Uninit()
        {
            base.Uninit();

            // Setting Link to null removes this object from its parent's Child list; links held by
            // its own children are left as they are.
            Link = null;

            m_bInitialized = false;

            m_bDisposed = true;

            Unregister();
        }

        #endregion
        
        #region 2DDraw

        public virtual void Render()
        {
        }

        public virtual void RenderMinimap(Rectangle i_zone, float i_fScale)
        {
        }

        protected Vector2 GetMinimapConvertedPos(float i_fScale)
        {
            return Position2D * i_fScale;
        }

        public virtual void RenderDebug()
        {
        }

        public bool IsVisibleOnScreen
        {
            get
            {
            // The base visibility zone is Rectangle.Empty, and the check uses Scene2d.Active, so
            // an active scene must exist.
            Rectangle objectZone = GetVisibilityZone();

            foreach (GameCamera2d camera in Scene2d.Active.GameCameras)
            {
                Rectangle screenZone = camera.GetScreenZone();

                // The object counts as visible if its zone overlaps or lies inside any one game
                // camera's screen zone.
                if (screenZone.Intersects(objectZone) || screenZone.Contains(objectZone))
                {
                    return true;
                }
            }

            return false;
            }
        }

        public virtual Rectangle GetVisibilityZone()
        {
            return Rectangle.Empty;
        }

        public virtual float GetRenderPriority()
        {
            return m_fPriority;
        }

        public virtual void RenderEditor()
        {
        }

        public virtual Rectangle GetSelectionZone()
        {
            return Rectangle.Empty;
        }

        public virtual string GetEditorTexture()
        {
            return "";
        }

        public virtual void PostCollision(RigidBody i_contact)
        {
        }

        public virtual bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg)
        {
            // The base check only rejects IDs already in the ring. Recording a new ID is left to
            // AddHitToProcessed.
            return !HitAlreadyProcessed(i_dmg.DamageID);
        }

        protected bool HitAlreadyProcessed(int i_hitID)
        {
            for (int hitIndex = 0; hitIndex < MAX_HITS_SAVED; hitIndex++)
            {
                if (m_hitsProcessed[hitIndex] == i_hitID)
                {
                    return true;
                }
            }

            return false;
        }

        protected void AddHitToProcessed(int i_hitID)
        {
            // int.MinValue is never stored. Other IDs fill the slots in turn and wrap around, so
            // after eight IDs the ninth goes to slot 0.
            if (i_hitID != int.MinValue)
            {
                m_hitsProcessed[m_iCurrentDmgPos] = i_hitID;
                m_iCurrentDmgPos++;

                if (m_iCurrentDmgPos >= MAX_HITS_SAVED)
                {
                    m_iCurrentDmgPos = 0;
                }
            }
        }

        public virtual void JustSpawned()
        {
        }

        public DamageInfo GetAttackBoxDamageInfo()
        {
            return m_attackBoxDmgInfo;
        }

        public virtual Rectangle GetAttackBox()
        {
            return Rectangle.Empty;
        }

        public virtual Rectangle GetVulnerabilityBox()
        {
            return Rectangle.Empty;
        }

        public virtual CollisionMask GetAttackBoxType()
        {
            return CollisionMask.NONE;
        }

        public virtual CollisionMask GetVulnerabilityType()
        {
            return CollisionMask.NONE;
        }

        public virtual void AttackBoxCollided(GameObject2d i_attackee)
        {
        }

        public List<PropertyData> GetProperties(GameObjectAttributes.PropertyScope i_category,
            bool i_bForXMLSaving)
        {
            return GetProperties(i_category, i_bForXMLSaving, false);
        }

        public List<PropertyData> GetPropertiesForCopy(GameObjectAttributes.PropertyScope i_category)
        {
            return GetProperties(i_category, false, true);
        }

        //Returns all properties which are not read only
        public List<PropertyData> GetProperties(GameObjectAttributes.PropertyScope i_category,
            bool i_bForXMLSaving, bool forCopyPaste)
        {
            var result = new List<PropertyData>();

            // Public instance properties, including inherited ones, are scanned, and
            // GameObjectAttributes is looked up with inheritance allowed.
            PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            //Get all registered properties
            foreach (PropertyInfo pi in properties)
            {
                GameObjectAttributes attribute =
                    (GameObjectAttributes) Attribute.GetCustomAttribute(pi, typeof (GameObjectAttributes), true);

                if (attribute != null && attribute.Scope == i_category)
                {
                    // Properties marked Excluded are skipped only for copy-paste, so saving and
                    // the editor still include them.
                    if (attribute.CopyPastePolicy == GameObjectAttributes.CopyPastePolicies.Excluded && forCopyPaste)
                        continue;

                    // Read-only and write-only properties are skipped even when tagged.
                    if (pi.CanRead && pi.CanWrite)
                    {
                        var enumType = (EnumType) Attribute.GetCustomAttribute(pi, typeof (EnumType), true);

                        // When saving in raw data mode, enum-tagged properties are stored through
                        // GetEnumValueFromInt on the integer value; otherwise the property value
                        // is stored as it is.
                        if (i_bForXMLSaving && ParisContentManager.RawDataMode && enumType != null)
                        {
                            result.Add(new PropertyData(pi.Name,
                                enumType.GetEnumValueFromInt((int) pi.GetValue(this, null))));
                        }
                        else
                        {
                            result.Add(new PropertyData(pi.Name, pi.GetValue(this, null)));
                        }
                    }
                }
            }

            return result;
        }

        public void ResetToBaseScene()
        {
            // Does nothing unless InitProperties stored a list while base scenes were loading in
            // editor mode.
            if (m_baseSceneProperties != null)
            {
                InitProperties(m_baseSceneProperties);
            }
        }

        //Set properties to current game object
        public void InitProperties(List<PropertyData> i_propertyList)
        {
            Type classType = GetType();

            if (ContextManager.Singleton.EditorMode && Scene2d.LoadingBaseScenes)
            {
                m_baseSceneProperties = i_propertyList;
            }

            foreach (PropertyData data in i_propertyList)
            {
                // Entries naming a property this type does not have are skipped silently.
                PropertyInfo pi = classType.GetProperty(data.Name);

                if (pi != null)
                {
                    object value = data.PropertyValue;

                    // A failed parse is only logged, and the value stays a string, so the
                    // CanCovert check below decides whether it is set.
                    if (pi.PropertyType.IsEnum && data.PropertyValue.GetType() == typeof (string))
                    {
                        try
                        {
                            value = Enum.Parse(pi.PropertyType, data.PropertyValue.ToString(), false);
                        }
                        catch (Exception)
                        {
                            log.Error("Could not convert value '{0}' to a valid enum of type '{1}'",
                                data.PropertyValue.ToString(), pi.PropertyType.Name);
                        }
                    }

                    //Special case, value is a string but we know it's an enum, no easy way to pass an enum so use a string
                    int value2set = -1;
                    if (data.PropertyValue is string)
                    {
                        // A string value on a property with a PropertyBaseAttribute is turned into
                        // an integer by name. A result of -1 falls through to the regular path
                        // below.
                        var enumType = (PropertyBaseAttribute) Attribute.GetCustomAttribute(pi, typeof (PropertyBaseAttribute), true);
                        if (enumType != null)
                        {
                            var sPropertyValue = data.PropertyValue.ToString();
                            value2set = ((EnumType) enumType).GetEnumValueFromName(sPropertyValue);
                        }
                    }

                    ////////////////////////////////////////////////////////////////////////////
                    // Custom setting of properties based on their values/types ////////////////
                    ////////////////////////////////////////////////////////////////////////////
                    if (value2set != -1)
                    {
                        // A name-resolved integer is set directly and takes precedence over the
                        // read-only and converter checks.
                        pi.SetValue(this, value2set, null);
                    }
                    else if(!pi.CanWrite)
                    {
                        log.Warn("Trying to set property '{0}' on object '{1}' but the property is read only. Was the spec changed?", pi.Name, GetType().Name);
                    }                    
                    else if (value == null || !Utils.CanCovert(value, pi.PropertyType))
                    {
                        // Null values and values that Utils.CanCovert rejects are logged and left
                        // unset, so one bad entry does not stop the rest of the list.
                        log.Error("Trying to set property '{0}' with value '{1}' but no type converter exists, was the property changed type, if so old files might not work anymore", pi.Name, data.PropertyValue);
                    }
                    else
                    {
                        pi.SetValue(this, value, null);
                    }
                }
            }
        }

        public void Register(Guid id)
        {
            // The ID is set before registering, and the registry then writes the final ID back
            // through the out parameter.
            m_Id = id;       
            GameObject.GameObjectRegistry.Singleton.Register(this, out m_Id);
        }

        public void Unregister()
        {
            GameObject.GameObjectRegistry.Singleton.Unregister(this);
            // Clearing the ID makes the next Id read create a new GUID.
            m_Id = Guid.Empty;
        }

        public GameObjectHandle GetHandle()
        {
            // Each call creates a new GameObjectHandle for this object.
            return new GameObjectHandle(this);
        }

        public virtual void EditProperty(string i_propertyName, Vector2 i_vMousePos)
        {
        }

        #endregion
    }
}
