/*
 * StatType tells Int from Float, and in StatID both Count and Custom equal 1.
 */
using Newtonsoft.Json.Linq;

using Paris.Engine.Physic;

namespace Paris.Engine
{
    public enum StatType
    {
        Int,
        Float,
    }

    public enum StatID
    {
        TimePlayed,
        Count,
        Custom = Count,
    }
}
