/*
 * Armor grades from TypeIC 0 to TypeV 19, each tier listed as C, B, A and then plain; Count is 20.
 */
namespace Paris.Game.Data
{
    public enum BodyArmorType
    {
        TypeIC,
        TypeIB,
        TypeIA,
        TypeI,
        TypeIIC,
        TypeIIB,
        TypeIIA,
        TypeII,
        TypeIIIC,
        TypeIIIB,
        TypeIIIA,
        TypeIII,
        TypeIVC,
        TypeIVB,
        TypeIVA,
        TypeIV,
        TypeVC,
        TypeVB,
        TypeVA,
        TypeV,
        Count,
    }
}
