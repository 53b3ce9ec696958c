/*
 * Enumerates twelve proficiencies, valued 0 to 11.
 */
namespace Paris.Game.Data
{
    public enum ProficiencyType
    {
        BruteForce,
        Chemistry,
        CQC,
        ElementalCQC,
        GunFu,
        Medicine,
        SelectiveFire,
        Sniping,
        Speedloading,
        TriggerMastery,
        WeightLifting,
        Storage,
        Count,
        /// <summary>
        /// None takes Count's value, 12, so the two compare equal and both lie past every real
        /// proficiency.
        /// </summary>
        None = Count
    }
}
