/*
 * Gives a property grid a fixed drop-down of HUD class names, found once by reflection and shared
 * by every converter instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Paris.Engine.Scene.HUD;
using Paris.Engine.System.Helper;

namespace Paris
{
    public class HUDTypeConverter : StringConverter
    {
        private static List<string> m_hudValues = null;

        public HUDTypeConverter()
        {
            FillList();            
        }

        public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so only the listed names can be chosen rather than typed freely.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_hudValues);
        }

        private void FillList()
        {
            // The list is built only on the first construction, and later instances reuse the
            // static list.
            if (m_hudValues == null)
            {
                m_hudValues = new List<string>();
                // The empty string is always offered as the first choice.
                m_hudValues.Add("");                

                Type myType = Helpers.GetType("Paris.ParisGame, Paris");
                Assembly asm = Assembly.GetAssembly(myType);

                foreach (Type type in asm.GetTypes())
                {
                    if (type.Namespace == "Paris.Game.HUD")
                    {
                        bool isHUDHRDerived = false;
                        // Walks the whole inheritance chain, so indirect subclasses of GameHUD
                        // count too. The loop stops at the first match or at the root.
                        for (Type baseType = type.BaseType; baseType != null && !isHUDHRDerived; baseType = baseType.BaseType )
                        {
                            if (baseType == typeof(GameHUD))
                            {
                                isHUDHRDerived = true;
                            }
                        }
                        if (isHUDHRDerived)
                        {
                            // For example, a class Foo in Paris.Game.HUD yields
                            // "Paris.Game.HUD.Foo, Paris".
                            m_hudValues.Add(type.FullName + ", Paris");
                        }  
                    }
                }
            }  
        }
    }
}
