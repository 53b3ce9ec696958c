/*
 * Numbers forty-one ending animations 0 to 40 in declared order, so AlphaSad is 0.
 */
namespace Paris.AnimationData
{
	public enum EndingAnimList
	{
		AlphaSad,
		AnvilCheerMedal,
		AnvilGetMedal,
		AnvilIdleMedal,
		BirdNest,
		CapygirlACheer,
		CapygirlBCheer,
		CapyshamanCheer,
		MandrakeCheer,
		MandrakeSit,
		MandrakeSpin,
		ResistanceCheerMedal,
		ResistanceIdleGiveMedal,
		ResistanceIdleMedal,
		ResistanceSisterCheerMedal,
		ResistanceSisterIdleMedal,
		ResistanceSupplierCheerMedal,
		ResistanceSupplierIdleMedal,
		/// <summary>
		/// The cured variants start here: AcidIdleCured is 18 and FireWalkCured is 26.
		/// </summary>
		AcidIdleCured,
		AcidRunCured,
		AcidShotCured,
		ElectricityIdleCured,
		ElectricityRunCured,
		ElectricityShotCured,
		FireIdleCured,
		FireShootCured,
		FireWalkCured,
		/// <summary>
		/// MandrakeAppear is 27, and the further Mandrake entries follow through 33.
		/// </summary>
		MandrakeAppear,
		MandrakeIdle,
		MandrakeLeaves,
		MandrakeRun,
		MandrakeSomersault,
		MandrakeEscape,
		MandrakeIdles,
		CapyBabyA,
		CapyBabyB,
		AnvilIdle,
		ResistanceGoodbye,
		ResistanceIdle,
		ResistanceSisterGoodbye,
		ResistanceSisterIdle
	}
}
