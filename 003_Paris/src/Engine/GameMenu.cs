/*
 * Holds the top-level objects of one menu screen, updates and draws them each frame, and turns
 * controller input into navigation calls on the focused object. Tick first updates visible
 * objects, then compares the controller direction with the previous frame. It fires a press either
 * on a fresh press or as a repeat once an axis has been held for HOLD_TICK_TIME. The protected
 * Pressed and Accept hooks forward to Focus by default. GameObjectPropertyList is the save format:
 * reading it snapshots each top-level object's class name, id and instance properties, and
 * assigning it rebuilds the object list from such a snapshot. Lookup and naming helpers walk the
 * child hierarchy depth-first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Paris.Engine.System.Helper;
using System.Xml.Serialization;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine.Context;
using Paris.Engine.System.Localisation;
using NLog;
using Paris.Engine.Audio;

namespace Paris.Engine {
    /// <summary>
    /// Registers these types with XmlSerializer so their values can be serialized when they appear
    /// in this class's object graph under a less specific declared type.
    /// </summary>
    [XmlInclude(typeof(List<Vector2>))]
    [XmlInclude(typeof(Vector3))]
    [XmlInclude(typeof(Rectangle))]
    [XmlInclude(typeof(List<Types.PropertyVector2>))]
    [XmlInclude(typeof(List<Vector3>))]
    [XmlInclude(typeof(List<Rectangle>))]
    public class GameMenu
    {
        static private NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        const float HOLD_TICK_TIME = .3f; //Pause after 0.3s when moving on list

        /// <summary>
        /// Top-level menu objects in update and draw order; children are reached through each
        /// object's Child list.
        /// </summary>
        List<MenuObject> m_menuObjects = new List<MenuObject>();
        /// <summary>
        /// Controller direction seen on the previous Tick; a change on an axis restarts that axis's
        /// hold timer.
        /// </summary>
        Vector2 m_vPreviousDir = Vector2.Zero;
        MenuObject m_focusedObject;
        Controller.BaseController m_controller;
        /// <summary>
        /// Seconds each axis has kept the same direction value; once one reaches HOLD_TICK_TIME
        /// while that axis is pushed, Tick fires a repeat press and zeroes it.
        /// </summary>
        float m_fUpDownTimer;
        float m_fLeftRightTimer;

        #region properties

        /// <summary>
        /// Controller read by Tick; while it is null no input is processed.
        /// </summary>
        public Paris.Engine.Controller.BaseController Ctrl
        {
            get { return m_controller; }
            set { m_controller = value; }
        }

        // savegame
        GameMenu.MenuObjectPropertyList m_menuObjectsToSave = new GameMenu.MenuObjectPropertyList();

        /// <summary>
        /// Serializable save snapshot with one MenuObjectInfo per top-level object, written as
        /// GameObjectInfo elements.
        /// </summary>
        [XmlRoot("MenuObjectPropertyList")]
        public class MenuObjectPropertyList
        {
            public MenuObjectPropertyList()
            {
                Items = new List<MenuObjectInfo>();
            }

            [XmlElement("GameObjectInfo")]
            public List<MenuObjectInfo> Items {get;set;}
        }

        /// <summary>
        /// Saved state of one object: its id, the class name used to recreate it by reflection, and
        /// its instance property values.
        /// </summary>
        public class MenuObjectInfo
        {
            public MenuObjectInfo()
            {
                Options = new List<Paris.Engine.PropertyData>();
            }

            public Guid Id;
            public string ClassName;
            public List<PropertyData> Options = new List<PropertyData>();
        }

        [Browsable(false)]
        public MenuObjectPropertyList GameObjectPropertyList
        {
            // Rebuilds the menu from a snapshot: the current list is emptied, then each entry's
            // class is instantiated without Init or Reset, added, registered and given its saved
            // properties; entries whose type cannot be resolved are logged and skipped.
            set{
                MenuObjectPropertyList data = value;
                m_menuObjects.Clear();
                foreach (MenuObjectInfo info in data.Items)
                {
                    Type type = Paris.Engine.System.Helper.Helpers.GetType(info.ClassName);
                    if (type != null)
                    {
                        MenuObject obj = CreateObject(info.ClassName, Vector2.Zero, false);
                        if (obj != null)
                        {
                            Add(obj);
                            // The editor keeps the saved ids so edits map back to the same
                            // entries; at runtime every load gets fresh Guids.
                            if (ContextManager.Singleton.EditorMode)
                            {
                                obj.Register(info.Id);
                            }
                            else
                            {
                                obj.Register(Guid.NewGuid());
                            }
                            // Properties are applied after Add and Register, and Init is not run
                            // here, so the owner still has to call Init.
                            obj.InitProperties(info.Options);
                        }
                        else
                        {
                            log.Error("GameMenu's internal menu object is null.");
                        }
                    }
                    else
                    {
                        log.Error("Type is invalid.");
                    }
                }
            }

            // Updates the cached snapshot in place: entries are matched by Id, missing ones are
            // appended, and class name and instance properties are refreshed. Entries for objects
            // removed since the last FlushSave stay in the list.
            get
            {
                if (m_menuObjectsToSave == null)
                {
                    m_menuObjectsToSave = new MenuObjectPropertyList();
                }

                foreach (MenuObject child in m_menuObjects)
                {
                    MenuObjectInfo info = (from x in m_menuObjectsToSave.Items where x.Id == child.Id select x).FirstOrDefault();
                    if (info == null)
                    {
                        info = new MenuObjectInfo();
                        info.Id = child.Id;
                        m_menuObjectsToSave.Items.Add(info);
                    }
                    info.ClassName = child.ClassName;
                    info.Options = child.GetProperties(GameObjectAttributes.PropertyScope.Instance,true);
                }
                return m_menuObjectsToSave;
            }
        }

        [XmlIgnore]
        public MenuObject Focus
        {
            get
            {
                return this.m_focusedObject;
            }

            // Moves the IsMenuFocus flag from the old focus to the new one, so only the object set
            // here carries it; assigning null clears focus.
            set
            {

                if (this.m_focusedObject != null)
                    this.m_focusedObject.IsMenuFocus = false;

                m_focusedObject = value;

                if (this.m_focusedObject != null)
                    this.m_focusedObject.IsMenuFocus = true;

            }
        }

        [XmlIgnore]
        public List<MenuObject> ObjectList
        {
            get { return m_menuObjects; }
        }

        [XmlIgnore]
        public IEnumerable<GameObject2d> RecursiveObjectList
        {
            get
            {
                // Concatenates the RecursiveChilren sequences of the top-level objects in list
                // order; the query is lazy, so it reflects the list at enumeration time.
                return (from x in m_menuObjects from y in x.RecursiveChilren select y);
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Init, Reset and Uninit forward to the top-level objects only, in list order; any
        /// children are left to those objects.
        /// </summary>
        public void Init()
        {
            foreach (MenuObject menuObject in m_menuObjects)
            {
                menuObject.Init();
            }
        }

        public void Reset()
        {
            foreach (MenuObject menuObject in m_menuObjects)
            {
                menuObject.Reset();
            }

        }

        public void Uninit()
        {
            foreach (MenuObject menuObject in m_menuObjects)
            {
                menuObject.Uninit();
            }

        }

        /// <summary>
        /// Drops the cached snapshot so the next read of GameObjectPropertyList lists only current
        /// objects, and lets each top-level object flush its own save data.
        /// </summary>
        public void FlushSave()
        {
            m_menuObjectsToSave = new MenuObjectPropertyList();
            foreach (MenuObject obj in ObjectList)
            {
                obj.FlushSave();
            }
        }

        /// <summary>
        /// Navigation hooks called from Tick; by default they forward to the focused object and do
        /// nothing without one, and subclasses can override them.
        /// </summary>
        protected virtual void PressedUp()
        {
            if (Focus != null)
                Focus.PressedUp();
        }

        protected virtual void PressedDown()
        {
            if (Focus != null)
                Focus.PressedDown();
        }

        protected virtual void PressedLeft()
        {
            if (Focus != null)
                Focus.PressedLeft();
        }

        protected virtual void PressedRight()
        {
            if (Focus != null)
                Focus.PressedRight();
        }

        protected virtual void Accept()
        {
            if (Focus != null)
                Focus.Accept();
        }

        /// <summary>
        /// Depth-first search: each top-level object is checked, then its whole subtree, before the
        /// next one; returns the first match or null.
        /// </summary>
        public MenuObject GetGameObjectByName(string i_sName)
        {
            foreach (MenuObject current in this.ObjectList)
            {
                if (current.Name == i_sName)
                {
                    return current;
                }
                else
                {
                    MenuObject obj = GetChildObject(current, i_sName);
                    if (obj != null)
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        private MenuObject GetChildObject(MenuObject i_obj, string i_sName)
        {
            // Walks children depth-first, treating each child as a MenuObject.
            foreach (GameObject2d current in i_obj.Child)
            {
                if (current.Name == i_sName)
                {
                    return (MenuObject)current;
                }
                else
                {
                    MenuObject obj = GetChildObject((MenuObject)current, i_sName);
                    if (obj != null)
                    {
                        return obj;
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Instantiates the type found by full name through its parameterless constructor and
        /// places it; with i_bDoInit it also runs Init then Reset, which the load path skips.
        /// </summary>
        public static MenuObject CreateObject(string i_sFullName, Vector2 i_vPos, bool i_bDoInit)
        {
            Type type = Paris.Engine.System.Helper.Helpers.GetType(i_sFullName);
            MenuObject obj = (MenuObject)Activator.CreateInstance(type);
            if (obj != null)
            {
                obj.Position2D = i_vPos;
                if (i_bDoInit)
                {
                    obj.Init();
                    obj.Reset();
                }
            }
            return obj;
        }

        /// <summary>
        /// Appends a counter to the original name until no object in the hierarchy uses it: if
        /// 'Button' and 'Button1' exist, the result is 'Button2'. The counter is always appended to
        /// i_sName, not to the last candidate.
        /// </summary>
        public string FindUniqueName(string i_sName)
        {
            string sNameToTest = i_sName;
            int i = 1;
            while (IsNameAlreadyInUse(this.ObjectList.Cast<GameObject2d>().ToList(), sNameToTest))
            {
                sNameToTest = i_sName + i;
                i++;
            }
            return sNameToTest;
        }

        /// <summary>
        /// Recursive check of the list and every descendant through Child; each entry is treated as
        /// a MenuObject.
        /// </summary>
        public bool IsNameAlreadyInUse(List<GameObject2d> i_objectList, string i_sName)
        {
            foreach (MenuObject current in i_objectList)
            {
                if (current.Name == i_sName)
                {
                    return true;
                }
                if (IsNameAlreadyInUse(current.Child, i_sName))
                {
                    return true;
                }
            }
            return false;
        }

        public void Add(MenuObject i_object)
        {
            m_menuObjects.Add(i_object);
        }

        public void Remove(MenuObject i_object)
        {
            m_menuObjects.Remove(i_object);
        }

        public void Tick(float i_fDeltaTime)
        {
            // Invisible objects are neither ticked nor drawn.
            foreach (MenuObject menuObject in m_menuObjects)
            {
                if (menuObject.Visible)
                {
                    menuObject.Tick(i_fDeltaTime);
                }
            }

            if (Ctrl != null && Focus != null)
            {
                Vector2 vDir = Ctrl.GetDirection(false);
                // Each axis keeps its own timer; an unchanged value, including zero, keeps it
                // running, and any change restarts it.
                if (vDir.X == m_vPreviousDir.X)
                {
                    m_fLeftRightTimer += i_fDeltaTime;
                }
                else
                {
                    m_fLeftRightTimer = 0.0f;
                }

                if (vDir.Y == m_vPreviousDir.Y)
                {
                    m_fUpDownTimer += i_fDeltaTime;
                }
                else
                {
                    m_fUpDownTimer = 0.0f;
                }
                m_vPreviousDir = vDir;
                // The focused object gets its own tick with the controller before the navigation
                // presses below are dispatched.
                Focus.TickFocus(i_fDeltaTime, Ctrl);
                // A fresh press fires at once, and a held direction repeats once the timer reaches
                // HOLD_TICK_TIME. Holding up: the change from zero resets the timer and
                // JustPressedUp fires, then after 0.3 s of the same value PressedUp fires again
                // and the timer restarts. Positive Y is up, and up wins over down.
                if (Ctrl.JustPressedUp() || (m_fUpDownTimer >= HOLD_TICK_TIME && vDir.Y > 0.0f))
                {
                    PressedUp();
                    m_fUpDownTimer = 0.0f;
                }
                else if (Ctrl.JustPressedDown() || (m_fUpDownTimer >= HOLD_TICK_TIME && vDir.Y < 0.0f))
                {
                    PressedDown();
                    m_fUpDownTimer = 0.0f;
                }
                // Horizontal handling is independent of vertical, so one tick can move on both
                // axes; Accept is tested only when neither left nor right fired.
                if (Ctrl.JustPressedLeft() || (m_fLeftRightTimer >= HOLD_TICK_TIME && vDir.X < 0.0f))
                {
                    PressedLeft();
                    m_fLeftRightTimer = 0.0f;
                }
                else if (Ctrl.JustPressedRight() || (m_fLeftRightTimer >= HOLD_TICK_TIME && vDir.X > 0.0f))
                {
                    PressedRight();
                    m_fLeftRightTimer = 0.0f;
                }
                else if (Ctrl.Accept())
                {
                    Accept();
                }
            }
        }

        public void Render()
        {
            foreach (MenuObject menuObject in m_menuObjects)
            {
                if (menuObject.Visible)
                {
                    menuObject.Render();
                }
            }
            // Editor overlays are drawn after all regular rendering so they appear on top.
            if (ContextManager.Singleton.EditorMode)
            {
                
                foreach (MenuObject menuObject in m_menuObjects)
                {
                    if (menuObject.Visible)
                    {
                        menuObject.RenderEditor();
                    }
                }
            }
        }

        /// <summary>
        /// Gives every object in the hierarchy a new Guid, unregistering the old id before
        /// registering the new one.
        /// </summary>
        public void ResetIds()
        {
            // Regenerate all the Guids
            foreach (GameObject2d obj in RecursiveObjectList)
            {
                obj.Unregister();
                obj.Register(Guid.NewGuid());
            }
        }
        #endregion methods

    }
}
