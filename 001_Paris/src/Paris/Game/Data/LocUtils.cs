/*
 * Extension method that turns a LocID into its text through LocManager's integer lookup.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data
{
    public static class LocUtils
    {
        public static string GetText( this LocID loc )
        {
            return LocManager.Singleton.GetString( (int)loc );
        }
    }
}
