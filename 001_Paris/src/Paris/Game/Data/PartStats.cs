using System;

namespace Paris.Game.Data
{
    /// <summary>
    /// Count must stay last. It equals the number of stats (8) only while no member takes an
    /// explicit value.
    /// </summary>
    public enum PartStats
    {
		POW, // Power
		ELM, // Elemental
		RNG, // Range
		SPD, // Speed  
		RLD, // ReloadSpeed
		CAP, // MagazineCapacity
		ACC, // Accuracy
        WT, // Weight
        Count
    }
}
