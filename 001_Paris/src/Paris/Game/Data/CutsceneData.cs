/*
 * Static tables describe scripted two-portrait conversations. Each cutscene is an ordered array of
 * steps, and every step pairs a left and a right TransceivernpcsAnimList value with the LocID of
 * the line for that step. There are 63 private tables. They are gathered in numeric order into the
 * public jagged array CUTSCENES. A second public array holds 63 LocID values, one per cutscene
 * position, so a single index addresses both. There are no methods. All state is built once by
 * static field initializers, which run in textual order, so every table has to be declared before
 * the arrays that collect it. Two constants cast from the ends of the int range, PLAYER and
 * NOPORTRAIT, can stand in a portrait slot in place of an ordinary member.
 */
using Paris;
using Paris.AnimationData;

namespace Paris.Game.Data
{
	/// <summary>
	/// The class holds only constants and static readonly fields, with nothing to call, and its
	/// data is ready before the first access. The readonly modifier fixes each array reference but
	/// not the array's contents. Any code that reaches a table through CUTSCENES can therefore
	/// overwrite single steps, and every later reader sees the change.
	/// </summary>
	public static class CutsceneData
	{
		/// <summary>
		/// One step of a cutscene: what to show on each side and which localized line belongs to
		/// it. Because this is a struct, reading a step into a local makes a copy, and editing that
		/// copy leaves the table alone. Assigning through CUTSCENES[i][j].DialogLine, by contrast,
		/// edits the stored element in place. default(CutsceneStepInfo) leaves every field at the
		/// zero value of its type, which is neither PLAYER nor NOPORTRAIT.
		/// </summary>
		public struct CutsceneStepInfo
		{
			/// <summary>
			/// Left slot. It usually holds an ordinary TransceivernpcsAnimList member. Some steps
			/// put PLAYER here instead, such as the last step of CUTSCENE28 and CUTSCENE31 and the
			/// last two of CUTSCENE56. Others put TransceivernpcsAnimList.None here, as in
			/// CUTSCENE06, CUTSCENE45, CUTSCENE48 and CUTSCENE61. A reader of this field therefore
			/// meets sentinel values as well as animation members.
			/// </summary>
			public TransceivernpcsAnimList LeftPortrait;
			/// <summary>
			/// Right slot. PLAYER lands here far more often than on the left; every step of
			/// CUTSCENE16, CUTSCENE24 and CUTSCENE60 has it. TransceivernpcsAnimList.None also
			/// appears here, in the twelfth step of CUTSCENE49 and the eighteenth and nineteenth of
			/// CUTSCENE50, so both fields can carry the same kinds of special value.
			/// </summary>
			public TransceivernpcsAnimList RightPortrait;
			/// <summary>
			/// Localization key for the text of this step. The step's position in its array sets
			/// the order, not the number in the LocID name. CUTSCENE06 lists CutsceneEN10 before
			/// CutsceneEN09, and CUTSCENE23 puts CutsceneHolyGlades14 second. Sorting a table by
			/// key would therefore change the sequence.
			/// </summary>
			public LocID DialogLine;

            /// <summary>
            /// Assigns the three arguments to the matching fields. Every table entry goes through
            /// this constructor, so the argument order must be kept when steps are added: left
            /// portrait, right portrait, dialog line. Both portrait parameters share one type, so
            /// swapping them compiles without complaint and simply moves the characters to the
            /// opposite sides. A struct constructor must set all fields, so a new field would have
            /// to be assigned here as well.
            /// </summary>
            public CutsceneStepInfo(TransceivernpcsAnimList i_leftPortrait, TransceivernpcsAnimList i_rightPortrait, LocID i_dialogLine)
            {
                LeftPortrait = i_leftPortrait;
                RightPortrait = i_rightPortrait;
                DialogLine = i_dialogLine;
            }
        };

		/// <summary>
		/// Sentinel made by casting int.MaxValue into TransceivernpcsAnimList. It is recognized by
		/// its value, not by a named member. It sits at the opposite end of the int range from
		/// PLAYER, so one equality test tells the two apart. Being const, its value is baked into
		/// any other assembly that uses it, and such an assembly must be rebuilt for a change here
		/// to take effect.
		/// </summary>
		public const TransceivernpcsAnimList NOPORTRAIT = (TransceivernpcsAnimList)int.MaxValue;
        /// <summary>
        /// Sentinel made by casting int.MinValue, placed in a portrait slot in place of an ordinary
        /// member. It appears in most tables, nearly always as RightPortrait. CUTSCENE28,
        /// CUTSCENE30, CUTSCENE31, CUTSCENE52 and CUTSCENE56 also use it as LeftPortrait, so any
        /// test for it has to check both fields of a step.
        /// </summary>
        public const TransceivernpcsAnimList PLAYER = (TransceivernpcsAnimList)int.MinValue;

		/// <summary>
		/// Five steps, each with ColonelTalk on the left and PLAYER on the right, keyed
		/// CutscenePrologue01 through CutscenePrologue05 in order. The table is stored at
		/// CUTSCENES[0]. The entry at the same index of CUTSCENE_UNLOCK_REQUIREMENT is LocID.Count
		/// rather than an msn member. Only the dialog line changes from step to step; both
		/// portraits stay put.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE01 = new CutsceneStepInfo[]
																				{
																					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER,LocID.CutscenePrologue01), 
																					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutscenePrologue02),
																					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutscenePrologue03), 
																					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutscenePrologue04), 
																					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutscenePrologue05), 
																				};
		/// <summary>
		/// Four steps at CUTSCENES[1], paired with msnSteelSoldier. The third step is the only one
		/// that moves off PLAYER: ColonelIdle on the left faces OperatorTalk on the right. The
		/// fourth step returns to ColonelTalk with PLAYER. In this table a side switches between
		/// Talk and Idle forms whenever the other side takes over.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE02 = new CutsceneStepInfo[] 				
				{
                    new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTSS01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTSS02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneTSS03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTSS04) 
				};
		/// <summary>
		/// Eight steps at CUTSCENES[2], paired with msnTheBiologist. PLAYER stays on the right
		/// throughout, while the left speaker changes from BiologistTalk for four steps, to
		/// OperatorTalk for three, to ColonelTalk for the last. One slot can therefore change
		/// character between steps while the other holds still.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE03 = new CutsceneStepInfo[] 
				{
                    new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTB01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTB02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTB03),
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTB04),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneTB05),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneTB06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneTB07), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTB08) 
				};		
		/// <summary>
		/// Nine steps at CUTSCENES[3], paired with msnTheSnitch. The right slot holds PLAYER for
		/// three steps, then the Operator for the rest. From step four on, the two sides take turns
		/// in opposite forms; the eighth step, for example, flips to ColonelTalk facing
		/// OperatorIdle before the Operator talks again in the ninth.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE04 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTS01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTS02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTS03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneTS04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneTS05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneTS06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneTS07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneTS08), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneTS09), 
				};
		/// <summary>
		/// Twenty-one steps at CUTSCENES[4], paired with msnVivaLaResistance. The right slot moves
		/// among PLAYER, the Dog and the Colonel. The fourteenth step has ResistanceTalk and
		/// DogTalk together, so the data allows both sides in their Talk form at once. The
		/// seventeenth and eighteenth bring ColonelTalk onto the right behind ResistanceIdle.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE05 = new CutsceneStepInfo[] 
				{
                    new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance01),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneViveLaResistance02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneViveLaResistance03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneViveLaResistance04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneViveLaResistance05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneViveLaResistance06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneViveLaResistance07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance08),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance09),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance10),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance11),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneViveLaResistance12),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneViveLaResistance13),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, TransceivernpcsAnimList.DogTalk, LocID.CutsceneViveLaResistance14),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneViveLaResistance15),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance16),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneViveLaResistance17),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneViveLaResistance18),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance19),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneViveLaResistance20),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneViveLaResistance21),
				};
		/// <summary>
		/// Fourteen steps at CUTSCENES[5], paired with msnEvictionNotice. The pairing moves from
		/// Operator/Colonel to Baron/Patrol and back. The second step has both sides talking. The
		/// ninth step, BaronIdle with PatrolIdle, carries CutsceneEN10 and precedes CutsceneEN09.
		/// The eleventh and twelfth leave the left slot at TransceivernpcsAnimList.None.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE06 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneEN01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneEN02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.PatrolIdle, LocID.CutsceneEN03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.PatrolIdle, LocID.CutsceneEN04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronIdle, TransceivernpcsAnimList.PatrolTalk, LocID.CutsceneEN05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.PatrolIdle, LocID.CutsceneEN06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.PatrolIdle, LocID.CutsceneEN07), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronIdle, TransceivernpcsAnimList.PatrolTalk, LocID.CutsceneEN08), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronIdle, TransceivernpcsAnimList.PatrolIdle, LocID.CutsceneEN10), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.PatrolIdle, LocID.CutsceneEN09), 
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.PatrolIdle, LocID.CutsceneEN11), 
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.PatrolTalk, LocID.CutsceneEN12), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneEN13), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneEN14),
				};		
		/// <summary>
		/// Fourteen steps at CUTSCENES[6], paired with msnFatalInformation. The first three pair
		/// BiologistTalk with PLAYER; the Nurse then holds the right side to the end. The fifth
		/// step shows BiologistIdle and NurseIdle, so no side talks. At the tenth step the left
		/// switches from the Biologist to the Colonel while the Nurse stays.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE07 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneFI01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneFI02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneFI03),
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneFI04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneFI05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneFI06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneFI07), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneFI08),
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneFI09),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneFI10),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneFI11),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneFI12),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneFI13), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneFI14),
				};			
		/// <summary>
		/// Thirteen steps at CUTSCENES[7], paired with msnBattleCity. The Colonel keeps the left
		/// throughout, in Idle or Talk form. The right cycles through PLAYER, Operator, Nurse,
		/// Operator and back to PLAYER. The fifth and tenth steps are where the right-side
		/// character changes while the Colonel stays.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE08 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBattleCity01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBattleCity02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneBattleCity03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneBattleCity04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneBattleCity05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneBattleCity06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneBattleCity07), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneBattleCity08),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneBattleCity09),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneBattleCity10),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneBattleCity11), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneBattleCity12),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBattleCity13),
				};				
		/// <summary>
		/// Eleven steps at CUTSCENES[8], paired with msnEngineerOfWar. Both sides change across the
		/// first three steps: Gunsmith with PLAYER, then Gunsmith against Choppy, then Bobby
		/// against Choppy. From the eighth step the table returns to GunsmithTalk with PLAYER for
		/// its last four entries. The missing comma after the final element has no effect.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE09 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneEngineerOfWar01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.ChoppyTalk, LocID.CutsceneEngineerOfWar02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, TransceivernpcsAnimList.ChoppyIdle, LocID.CutsceneEngineerOfWar03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, TransceivernpcsAnimList.ChoppyIdle, LocID.CutsceneEngineerOfWar04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, TransceivernpcsAnimList.ChoppyIdle, LocID.CutsceneEngineerOfWar05),
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyIdle, TransceivernpcsAnimList.ChoppyTalk, LocID.CutsceneEngineerOfWar06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, TransceivernpcsAnimList.ChoppyIdle, LocID.CutsceneEngineerOfWar07), 
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneEngineerOfWar08), 
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneEngineerOfWar09),
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneEngineerOfWar10),
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneEngineerOfWar11)
				};		
		/// <summary>
		/// Eight steps at CUTSCENES[9], paired with msnFlameOn. SpyTalk opens for two steps and
		/// ResistanceTalk holds the next four, all with PLAYER on the right. The last two bring the
		/// Colonel in on the right, talking in the seventh step and idle in the eighth while the
		/// Resistance talks.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE10 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneFlameOn01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneFlameOn02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneFlameOn03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneFlameOn04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneFlameOn05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneFlameOn06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneFlameOn07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneFlameOn08), 
				};		
		/// <summary>
		/// Twelve steps at CUTSCENES[10], paired with msnBaronsWarRoom. The left goes Colonel,
		/// Operator, then Baron for seven steps against ResistanceIdle. The tenth step reverses
		/// this to BaronIdle against ResistanceTalk. The last two return to Operator then Colonel
		/// with PLAYER, so the table ends the way it began.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE11 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBaronWarRoom01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBaronWarRoom02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBaronWarRoom03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.ResistanceIdle, LocID.CutsceneBaronWarRoom04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.ResistanceIdle, LocID.CutsceneBaronWarRoom05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.ResistanceIdle, LocID.CutsceneBaronWarRoom06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.ResistanceIdle, LocID.CutsceneBaronWarRoom07), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.ResistanceIdle, LocID.CutsceneBaronWarRoom08),
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronTalk, TransceivernpcsAnimList.ResistanceIdle, LocID.CutsceneBaronWarRoom09),
					new CutsceneStepInfo(TransceivernpcsAnimList.BaronIdle, TransceivernpcsAnimList.ResistanceTalk, LocID.CutsceneBaronWarRoom10),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBaronWarRoom11),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBaronWarRoom12),
				};	
		/// <summary>
		/// Six steps at CUTSCENES[11], paired with msnNoNegotiation, keyed Cutscene1201 through
		/// Cutscene1206. The right slot turns from PLAYER to Bobby in the third step. The Colonel
		/// answers as ColonelTalk facing BobbyIdle in the fifth step, and the table closes with
		/// ColonelTalk and PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE12 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1201), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1202), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BobbyTalk, LocID.Cutscene1203), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BobbyTalk, LocID.Cutscene1204),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BobbyIdle, LocID.Cutscene1205),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1206),
				};		
		/// <summary>
		/// Seven steps at CUTSCENES[12], paired with msnElectricDuo. Unlike most tables it opens
		/// without PLAYER: ColonelTalk faces OperatorIdle. The right then passes from the Operator
		/// to Bobby at the fourth step. Only the seventh and last step puts PLAYER on the right.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE13 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneED01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneED02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneED03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BobbyTalk, LocID.CutsceneED04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BobbyTalk, LocID.CutsceneED05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BobbyIdle, LocID.CutsceneED06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneED07),
				};		
		/// <summary>
		/// Eleven steps at CUTSCENES[13], paired with msnSoldierofFire. Except for the PLAYER in
		/// the opening step, this is a two-character exchange: Operator on the left, Dog on the
		/// right. The sides alternate forms in runs, with three DogTalk steps in a row from the
		/// sixth through the eighth.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE14 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneSoldierOfFire01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneSoldierOfFire02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneSoldierOfFire03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneSoldierOfFire04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneSoldierOfFire05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneSoldierOfFire06),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneSoldierOfFire07),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneSoldierOfFire08), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneSoldierOfFire09),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.DogIdle, LocID.CutsceneSoldierOfFire10),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.DogTalk, LocID.CutsceneSoldierOfFire11),
				};		
		/// <summary>
		/// Nine steps at CUTSCENES[14], paired with msnResistanceDoomed. From the second step the
		/// Colonel holds the right, while the left changes from Resistance to Dog to Spy. The Spy
		/// talks for five steps, from the fourth through the eighth, before the final step flips to
		/// SpyIdle and ColonelTalk.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE15 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneResistanceDoomed01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneResistanceDoomed02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.DogTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneResistanceDoomed03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneResistanceDoomed04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneResistanceDoomed05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneResistanceDoomed06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneResistanceDoomed07),
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneResistanceDoomed08),
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneResistanceDoomed09),
				};		
		/// <summary>
		/// Seven steps at CUTSCENES[15], paired with msnArmoredGuardians, keyed Cutscene1601
		/// through Cutscene1607. Every step is OperatorTalk with PLAYER, so only the dialog line
		/// varies through the table.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE16 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.Cutscene1601), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.Cutscene1602), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.Cutscene1603), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.Cutscene1604), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.Cutscene1605), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.Cutscene1606), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.Cutscene1607),
				};			
		/// <summary>
		/// Two steps, the shortest table, at CUTSCENES[16] and paired with msnPowerhouseAlpha. Both
		/// are ColonelTalk with PLAYER, keyed Cutscene1701 and Cutscene1702. Any caller stepping
		/// through it needs at least index 1 to be valid, and nothing beyond that.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE17 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1701), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1702), 
				};	
		/// <summary>
		/// Five steps at CUTSCENES[17], paired with msnTheGuardDog. BobbyTalk holds the left for
		/// three steps, then ColonelTalk for two, with PLAYER on the right throughout.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE18 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneTheGuardDog01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneTheGuardDog02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneTheGuardDog03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTheGuardDog04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneTheGuardDog05),
				};		
		/// <summary>
		/// Six steps at CUTSCENES[18], paired with msnTheThinktank. Three ColonelTalk steps with
		/// PLAYER come first. The fourth and fifth put ColonelIdle facing OperatorTalk, and the
		/// sixth returns to ColonelTalk with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE19 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1901), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1902), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1903), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.Cutscene1904), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.Cutscene1905),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene1906),
				};		
		/// <summary>
		/// Fifteen steps at CUTSCENES[19], paired with msnExtractionPrime. It opens with NurseIdle
		/// beside PLAYER, so the first step has no Talk member on either side. At the fourth step
		/// the Baron takes the right, and at the fifth the Colonel replaces the Nurse on the left.
		/// The Colonel and Baron alternate until two closing ColonelTalk steps with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE20 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseIdle, PLAYER, LocID.CutsceneExtractionPrime01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneExtractionPrime02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneExtractionPrime03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BaronIdle, LocID.CutsceneExtractionPrime05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime08),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BaronIdle, LocID.CutsceneExtractionPrime09),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime10),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime11),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime12),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneExtractionPrime13),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneExtractionPrime14),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneExtractionPrime15),
				};		
		/// <summary>
		/// Four steps at CUTSCENES[20], paired with msnUnitZero, keyed Cutscene2101 through
		/// Cutscene2104. After one ColonelTalk step with PLAYER, the last three are all ColonelIdle
		/// facing BaronTalk. The table ends without returning to PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE21 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene2101), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.Cutscene2102), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.Cutscene2103), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.Cutscene2104),
				};	
		/// <summary>
		/// Twelve steps at CUTSCENES[21], paired with msnTheBaronBattle. UnknownIdle fills the
		/// right slot from the third through the tenth step while the left switches between
		/// ColonelIdle and ColonelTalk. Only the Idle form of Unknown appears in any table. The
		/// eleventh step swaps in OperatorTalk before the closing PLAYER step.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE22 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene2201), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene2202), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2203), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2204), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2205), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2206), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2207), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2208),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2209),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.UnknownIdle, LocID.Cutscene2210),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.Cutscene2211),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.Cutscene2212),
				};	
		/// <summary>
		/// Fourteen steps at CUTSCENES[22], paired with msnTheHolyGlades. The second step uses
		/// CutsceneHolyGlades14, so key numbers do not match positions after the first step;
		/// position 3 holds HolyGlades02, and so on up to HolyGlades13 at the end. The Nurse holds
		/// the right from the fourth step through the thirteenth.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE23 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneHolyGlades01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneHolyGlades14), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneHolyGlades02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneHolyGlades05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneHolyGlades07), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades08), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades09), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades10), 
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades11),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHolyGlades12),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneHolyGlades13),
				};	
		/// <summary>
		/// Nine steps at CUTSCENES[23], paired with msnHiddenKnowledge. Every step is OperatorTalk
		/// with PLAYER, so the table is a single-speaker sequence keyed CutsceneHiddenKnowledge01
		/// through CutsceneHiddenKnowledge09.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE24 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge01), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge02), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge03), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge04), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge05), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge06), 
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge07),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge08),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHiddenKnowledge09),
				};		
		/// <summary>
		/// Ten steps at CUTSCENES[24], paired with msnBiologistMIA. PLAYER stays right. The left
		/// goes Biologist for three steps, Operator for three, the Biologist again for one, and the
		/// Colonel for the last three, so a character can return after another has spoken.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE25 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneBiologistMIA01),
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneBiologistMIA02),
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneBiologistMIA03),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBiologistMIA04),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBiologistMIA05),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBiologistMIA06),
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneBiologistMIA07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBiologistMIA08),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBiologistMIA09),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBiologistMIA10),
				};	
		/// <summary>
		/// Seven steps at CUTSCENES[25], paired with msnKingsofViolence. After the Colonel and
		/// Operator trade lines, the last four steps are all ColonelIdle facing UnknownIdle. The
		/// table therefore ends on a step with no Talk member and no PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE26 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneKingsOfViolence01),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneKingsOfViolence02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneKingsOfViolence03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutsceneKingsOfViolence04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutsceneKingsOfViolence05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutsceneKingsOfViolence06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutsceneKingsOfViolence07),
				};	
		/// <summary>
		/// Thirty-one steps, the longest table, at CUTSCENES[26] and paired with msnIntro. Seven
		/// characters take the left slot: Colonel, Nurse, Bobby, Operator, Spy, Fashion and
		/// Shopkeeper. The thirteenth step has ColonelIdle beside PLAYER. From the twenty-first
		/// through the twenty-ninth step the Baron holds the right against the Colonel, and the
		/// last two return to ColonelTalk with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE27 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction01),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction04),
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneBackInAction05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction06),
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneBackInAction07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction08),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBackInAction09),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneBackInAction10),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction11),
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneBackInAction12),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, PLAYER, LocID.CutsceneBackInAction13),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction14),
					new CutsceneStepInfo(TransceivernpcsAnimList.FashionTalk, PLAYER, LocID.CutsceneBackInAction15),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction16),
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneBackInAction17),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction18),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction19),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction20),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneBackInAction21),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BaronIdle, LocID.CutsceneBackInAction22),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneBackInAction23),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneBackInAction24),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneBackInAction25),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneBackInAction26),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BaronIdle, LocID.CutsceneBackInAction27),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneBackInAction28),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneBackInAction29),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction30),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBackInAction31),
				};					
		/// <summary>
		/// Seven steps at CUTSCENES[27], paired with msnGunsNBlades. The Gunsmith and the Colonel
		/// alternate from the second step on. The last step puts PLAYER on the left and ColonelTalk
		/// on the right, so the Colonel, who spoke from the right, keeps that side while PLAYER
		/// moves to the other.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE28 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneGNB01),
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneGNB02),
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneGNB03),
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneGNB04),
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneGNB05),
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneGNB06),
					new CutsceneStepInfo(PLAYER, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneGNB07),					
				};				
		/// <summary>
		/// Eleven steps at CUTSCENES[28], paired with msnSaveIronside. The Colonel holds the left
		/// throughout. The right runs PLAYER, Operator, Knifeexpert for four steps, then Shopkeeper
		/// for four, and PLAYER again at the end.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE29 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneSI01),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneSI02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.KnifeexpertTalk, LocID.CutsceneSI03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.KnifeexpertTalk, LocID.CutsceneSI04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.KnifeexpertIdle, LocID.CutsceneSI05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.KnifeexpertTalk, LocID.CutsceneSI06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.ShopkeeperTalk, LocID.CutsceneSI07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.ShopkeeperIdle, LocID.CutsceneSI08),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.ShopkeeperIdle, LocID.CutsceneSI09),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.ShopkeeperTalk, LocID.CutsceneSI10),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneSI11),					
				};			
		/// <summary>
		/// Fifteen steps at CUTSCENES[29], paired with msnTortureCabin. The Knifeexpert and the
		/// Colonel alternate for six steps. The seventh step puts PLAYER on the left opposite
		/// ColonelTalk. From the eighth step the Spy takes the left for the rest, with the last two
		/// steps both SpyIdle facing ColonelTalk.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE30 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, PLAYER, LocID.CutsceneTC01),
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneTC02),
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC03),
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC04),
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneTC05),
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC06),
					new CutsceneStepInfo(PLAYER, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneTC07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneTC09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC10),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC11),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC12),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneTC13),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneTC14),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneTC15),					
				};			
		/// <summary>
		/// Nine steps at CUTSCENES[30], paired with msnRawMaterials. The Gunsmith keeps the left
		/// until the final step, while the right moves from PLAYER to the Knifeexpert. The fifth
		/// step briefly places ColonelTalk on the right before the Knifeexpert returns. The last
		/// step is PLAYER left, ColonelTalk right.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE31 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneRM01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.KnifeexpertTalk, LocID.CutsceneRM02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, TransceivernpcsAnimList.KnifeexpertIdle, LocID.CutsceneRM03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.KnifeexpertTalk, LocID.CutsceneRM04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneRM05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.KnifeexpertTalk, LocID.CutsceneRM06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithIdle, TransceivernpcsAnimList.KnifeexpertTalk, LocID.CutsceneRM07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, TransceivernpcsAnimList.KnifeexpertIdle, LocID.CutsceneRM08),					
					new CutsceneStepInfo(PLAYER, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneRM09),					
				};					
		/// <summary>
		/// Six steps at CUTSCENES[31], paired with msnTreasureHunter. Every step is BiologistTalk
		/// with PLAYER, keyed CutsceneTH01 through CutsceneTH06.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE32 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTH01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTH02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTH03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTH04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTH05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneTH06),					
				};						
		/// <summary>
		/// Five steps at CUTSCENES[32], paired with msnSpelunker. Every step is BiologistTalk with
		/// PLAYER, keyed CutsceneS01 through CutsceneS05.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE33 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneS01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneS02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneS03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneS04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneS05),					
				};						
		/// <summary>
		/// Six steps at CUTSCENES[33], paired with msnCampMakeover. Every step is FashionTalk with
		/// PLAYER, keyed CutsceneCM01 through CutsceneCM06.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE34 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.FashionTalk, PLAYER, LocID.CutsceneCM01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.FashionTalk, PLAYER, LocID.CutsceneCM02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.FashionTalk, PLAYER, LocID.CutsceneCM03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.FashionTalk, PLAYER, LocID.CutsceneCM04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.FashionTalk, PLAYER, LocID.CutsceneCM05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.FashionTalk, PLAYER, LocID.CutsceneCM06),					
				};					
		/// <summary>
		/// Eight steps at CUTSCENES[34], paired with msnClearForLanding. PLAYER stays right. The
		/// left moves through BobbyTalk, ChoppyTalk and BobbyTalk in the first three steps, then
		/// OperatorTalk for the last five.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE35 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneClearForLanding01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ChoppyTalk, PLAYER, LocID.CutsceneClearForLanding02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneClearForLanding03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneClearForLanding04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneClearForLanding05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneClearForLanding06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneClearForLanding07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneClearForLanding08),					
				};						
		/// <summary>
		/// Ten steps at CUTSCENES[35], paired with msnUnderSiege. CookTalk with PLAYER fills the
		/// first four steps. From the fifth step the Colonel holds the right, trading Talk and Idle
		/// forms with the Cook, and the table ends on CookIdle facing ColonelTalk rather than on
		/// PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE36 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.CookTalk, PLAYER, LocID.CutsceneUS01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookTalk, PLAYER, LocID.CutsceneUS02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookTalk, PLAYER, LocID.CutsceneUS03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookTalk, PLAYER, LocID.CutsceneUS04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneUS05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneUS06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneUS07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneUS08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneUS09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.CookIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneUS10),					
				};					
		/// <summary>
		/// Eight steps at CUTSCENES[36], paired with msnHotDiversion. The fifth step is
		/// OperatorIdle with NurseIdle, a step where neither side uses a Talk member. The Nurse
		/// holds the right from the fourth through the seventh step, and the last step switches to
		/// ColonelTalk with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE37 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHotDiversion01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHotDiversion02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneHotDiversion03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHotDiversion04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneHotDiversion05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneHotDiversion06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneHotDiversion07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneHotDiversion08),					
				};						
		/// <summary>
		/// Three steps at CUTSCENES[37], paired with msnXFile. All are ColonelTalk with PLAYER,
		/// keyed CutsceneXFile01 through CutsceneXFile03.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE38 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneXFile01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneXFile02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneXFile03),					
				};					
		/// <summary>
		/// Six steps at CUTSCENES[38], paired with msnLawlessMIA. GunsmithTalk holds the left for
		/// four steps, then ColonelTalk for two, with PLAYER on the right throughout.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE39 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneLawlessMIA01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneLawlessMIA02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneLawlessMIA03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneLawlessMIA04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneLawlessMIA05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneLawlessMIA06),					
				};					
			
		/// <summary>
		/// Seven steps at CUTSCENES[39], paired with msnDamIntruder. The second step is the only
		/// one without PLAYER: BobbyIdle faces ChoppyTalk. The right returns to PLAYER at the third
		/// step. From the fourth step SpyTalk takes the left until the end.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE40 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneDamIntruder01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyIdle, TransceivernpcsAnimList.ChoppyTalk, LocID.CutsceneDamIntruder02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneDamIntruder03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneDamIntruder04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneDamIntruder05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneDamIntruder06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneDamIntruder07),					
				}; 				
			
		/// <summary>
		/// Six steps at CUTSCENES[40], paired with msnTheBlueprintScheme. It opens with the
		/// Shopkeeper already on the right instead of PLAYER. The Colonel and Shopkeeper trade
		/// forms for five steps, and the sixth puts PLAYER on the right.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE41 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.ShopkeeperIdle, LocID.CutsceneBlueprintScheme01),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.ShopkeeperTalk, LocID.CutsceneBlueprintScheme02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.ShopkeeperTalk, LocID.CutsceneBlueprintScheme03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.ShopkeeperIdle, LocID.CutsceneBlueprintScheme04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.ShopkeeperTalk, LocID.CutsceneBlueprintScheme05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBlueprintScheme06),					
				}; 							
		/// <summary>
		/// Nine steps at CUTSCENES[41], paired with msnTheCodeBreakers. The Colonel and the Spy
		/// alternate from the first step. The fourth and fifth steps are both SpyTalk. The last two
		/// steps are ColonelTalk with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE42 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.SpyIdle, LocID.CutsceneCodeBreakers01),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneCodeBreakers02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.SpyIdle, LocID.CutsceneCodeBreakers03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneCodeBreakers04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneCodeBreakers05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.SpyIdle, LocID.CutsceneCodeBreakers06),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneCodeBreakers07),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneCodeBreakers08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneCodeBreakers09),					
				};					
		/// <summary>
		/// Eight steps at CUTSCENES[42], paired with msnIntotheFacility. OperatorTalk opens on the
		/// left for three steps. The Colonel then takes the left and the Operator moves to the
		/// right for the fifth through the seventh step, so one character can appear on both sides
		/// within a single table.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE43 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneIntoTheFacility01),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneIntoTheFacility02),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneIntoTheFacility03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneIntoTheFacility04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneIntoTheFacility05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneIntoTheFacility06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneIntoTheFacility07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneIntoTheFacility08),					
				};					
		/// <summary>
		/// Six steps at CUTSCENES[43], paired with msnTerminalTermination. PLAYER stays right. The
		/// left goes OperatorTalk for two steps, then Shopkeeper. The fifth step uses
		/// ShopkeeperIdle with PLAYER, so it has no Talk member.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE44 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneTerminalTermination01),
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneTerminalTermination02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneTerminalTermination03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneTerminalTermination04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperIdle, PLAYER, LocID.CutsceneTerminalTermination05),
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneTerminalTermination06),					
				};								
		/// <summary>
		/// Eight steps at CUTSCENES[44], paired with msnBattleForTheArk. The Operator moves to the
		/// right at the fourth step. The sixth step puts NurseTalk on the left, and the seventh
		/// leaves the left at TransceivernpcsAnimList.None with OperatorIdle. The eighth returns to
		/// ColonelTalk with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE45 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBattleForTheArk01),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBattleForTheArk02),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBattleForTheArk03),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneBattleForTheArk04),
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneBattleForTheArk05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneBattleForTheArk06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneBattleForTheArk07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneBattleForTheArk08),					
				};							
		/// <summary>
		/// Twenty-four steps at CUTSCENES[45], paired with msnDeadAlive. The Colonel holds the left
		/// throughout. The right runs PLAYER, Nurse, Operator for eight steps, PLAYER again at the
		/// eleventh, UnknownIdle for the twelfth and thirteenth, and the Agent from the fourteenth
		/// to the end. The table closes without PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE46 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneDeadAlive01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneDeadAlive02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneDeadAlive03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneDeadAlive04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneDeadAlive05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneDeadAlive06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneDeadAlive07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneDeadAlive08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneDeadAlive09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneDeadAlive10),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneDeadAlive11),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutsceneDeadAlive12),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutsceneDeadAlive13),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutsceneDeadAlive14),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutsceneDeadAlive15),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutsceneDeadAlive16),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutsceneDeadAlive17),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutsceneDeadAlive18),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutsceneDeadAlive19),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutsceneDeadAlive20),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutsceneDeadAlive21),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutsceneDeadAlive22),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutsceneDeadAlive23),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutsceneDeadAlive24),					
				};							
		/// <summary>
		/// Nine steps at CUTSCENES[46], paired with msnSystemShutdown. The Nurse talks with PLAYER
		/// first, then faces the Operator and the Neil entries on the right. At the seventh step
		/// the Colonel replaces the Nurse on the left while Neil stays, and the ninth returns to
		/// ColonelTalk with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE47 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneSystemShutdown01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneSystemShutdown02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneSystemShutdown03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneSystemShutdown04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, TransceivernpcsAnimList.NeilIdle, LocID.CutsceneSystemShutdown05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneSystemShutdown06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NeilIdle, LocID.CutsceneSystemShutdown07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneSystemShutdown08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneSystemShutdown09),					
				};							
			
		/// <summary>
		/// Nineteen steps at CUTSCENES[47], paired with msnLabofHorrors. The Nurse holds the right
		/// from start to the eighteenth step. The left passes from the Colonel to Neil at the fifth
		/// step, to TransceivernpcsAnimList.None for the fifteenth and sixteenth, and back to the
		/// Colonel. The last step has PLAYER on the right.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE48 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneLabOfHorrors02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneLabOfHorrors03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneLabOfHorrors04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneLabOfHorrors09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors10),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneLabOfHorrors11),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors12),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilIdle, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneLabOfHorrors13),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NeilTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors14),					
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors15),					
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.NurseTalk, LocID.CutsceneLabOfHorrors16),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors17),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NurseIdle, LocID.CutsceneLabOfHorrors18),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneLabOfHorrors19),					
				};							
		/// <summary>
		/// Thirteen steps at CUTSCENES[48], paired with msnOperationWoof. The Baron holds the right
		/// from the second through the eleventh step. The twelfth step leaves the right at
		/// TransceivernpcsAnimList.None beside ColonelIdle, and the thirteenth closes with
		/// ColonelTalk and PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE49 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneOperationWoof01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BaronIdle, LocID.CutsceneOperationWoof03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BaronIdle, LocID.CutsceneOperationWoof07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof10),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BaronTalk, LocID.CutsceneOperationWoof11),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.None, LocID.CutsceneOperationWoof12),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneOperationWoof13),					
				};							
			
		/// <summary>
		/// Twenty-three steps at CUTSCENES[49], paired with msnComputerCrash. Neil holds the right
		/// from the fourth step, and the thirteenth step is ColonelIdle with NeilIdle. The right
		/// then drops to TransceivernpcsAnimList.None for the eighteenth and nineteenth steps.
		/// Bobby takes over for the twentieth through the twenty-second, and the table ends with
		/// PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE50 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneComputerCrash01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneComputerCrash02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneComputerCrash03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.NeilIdle, LocID.CutsceneComputerCrash10),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash11),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash12),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilIdle, LocID.CutsceneComputerCrash13),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash14),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash15),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash16),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.NeilTalk, LocID.CutsceneComputerCrash17),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.None, LocID.CutsceneComputerCrash18),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.None, LocID.CutsceneComputerCrash19),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BobbyTalk, LocID.CutsceneComputerCrash20),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.BobbyIdle, LocID.CutsceneComputerCrash21),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.BobbyTalk, LocID.CutsceneComputerCrash22),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneComputerCrash23),					
				};							
		/// <summary>
		/// Eight steps at CUTSCENES[50], paired with msnSteelSoldierSquad. PLAYER stays right.
		/// ResistanceTalk fills the left except at the sixth and eighth steps, where DogTalk
		/// speaks, so the table ends on the Dog.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE51 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneSteelSoldierSquad01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneSteelSoldierSquad02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneSteelSoldierSquad03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneSteelSoldierSquad04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneSteelSoldierSquad05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.DogTalk, PLAYER, LocID.CutsceneSteelSoldierSquad06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ResistanceTalk, PLAYER, LocID.CutsceneSteelSoldierSquad07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.DogTalk, PLAYER, LocID.CutsceneSteelSoldierSquad08),					
				};							
		/// <summary>
		/// Six steps at CUTSCENES[51], paired with msnSavingMissZero. The Operator opens on the
		/// left with PLAYER, then faces the Colonel on the right from the third step. The last step
		/// puts PLAYER on the left opposite ColonelTalk, one of the few entries with PLAYER on that
		/// side.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE52 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneSavingMissZero01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneSavingMissZero02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneSavingMissZero03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneSavingMissZero04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneSavingMissZero05),					
					new CutsceneStepInfo(PLAYER, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneSavingMissZero06),					
				};							
		/// <summary>
		/// Thirteen steps at CUTSCENES[52], paired with msnMandrakeInfestation. After one
		/// OperatorTalk step, the second step is MandrakesIdle with PLAYER, and MandrakesTalk
		/// speaks from the third through the eighth. From the ninth step the Colonel holds the
		/// right. The missing comma after the final element has no effect.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE53 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.OperatorTalk, PLAYER, LocID.CutsceneMandrakeInfestation01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesIdle, PLAYER, LocID.CutsceneMandrakeInfestation02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, PLAYER, LocID.CutsceneMandrakeInfestation03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, PLAYER, LocID.CutsceneMandrakeInfestation04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, PLAYER, LocID.CutsceneMandrakeInfestation05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, PLAYER, LocID.CutsceneMandrakeInfestation06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, PLAYER, LocID.CutsceneMandrakeInfestation07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, PLAYER, LocID.CutsceneMandrakeInfestation08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneMandrakeInfestation09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneMandrakeInfestation10),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneMandrakeInfestation11),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesIdle, TransceivernpcsAnimList.ColonelTalk, LocID.CutsceneMandrakeInfestation12),					
					new CutsceneStepInfo(TransceivernpcsAnimList.MandrakesTalk, TransceivernpcsAnimList.ColonelIdle, LocID.CutsceneMandrakeInfestation13)					
				};									
			
		/// <summary>
		/// Six steps at CUTSCENES[53], paired with msnHellishHarrier. Every step is GunsmithTalk
		/// with PLAYER, keyed CutsceneHellishHarrier01 through CutsceneHellishHarrier06.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE54 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneHellishHarrier01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneHellishHarrier02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneHellishHarrier03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneHellishHarrier04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneHellishHarrier05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.GunsmithTalk, PLAYER, LocID.CutsceneHellishHarrier06),					
				};									
		/// <summary>
		/// Five steps at CUTSCENES[54], paired with msnOccupyOldTemple. Every step is
		/// KnifeexpertTalk with PLAYER, keyed CutsceneOccupyOldTemple01 through
		/// CutsceneOccupyOldTemple05.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE55 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, PLAYER, LocID.CutsceneOccupyOldTemple01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, PLAYER, LocID.CutsceneOccupyOldTemple02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, PLAYER, LocID.CutsceneOccupyOldTemple03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, PLAYER, LocID.CutsceneOccupyOldTemple04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.KnifeexpertTalk, PLAYER, LocID.CutsceneOccupyOldTemple05),					
				};									
		/// <summary>
		/// Ten steps at CUTSCENES[55], paired with msnTheFallenKings. The Biologist and the
		/// Operator trade lines from the third step; the seventh step is BiologistIdle with
		/// OperatorIdle. The ninth and tenth put PLAYER on the left while the Operator stays right,
		/// first idle, then talking.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE56 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneFallenKings01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, PLAYER, LocID.CutsceneFallenKings02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneFallenKings03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneFallenKings04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneFallenKings05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneFallenKings06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistIdle, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneFallenKings07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BiologistTalk, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneFallenKings08),					
					new CutsceneStepInfo(PLAYER, TransceivernpcsAnimList.OperatorIdle, LocID.CutsceneFallenKings09),					
					new CutsceneStepInfo(PLAYER, TransceivernpcsAnimList.OperatorTalk, LocID.CutsceneFallenKings10),					
				};									
			
		/// <summary>
		/// Five steps at CUTSCENES[56], paired with msnSpeedPursuit. Every step is SpyTalk with
		/// PLAYER, keyed CutsceneSpeedPursuit01 through CutsceneSpeedPursuit05.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE57 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneSpeedPursuit01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneSpeedPursuit02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneSpeedPursuit03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneSpeedPursuit04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.SpyTalk, PLAYER, LocID.CutsceneSpeedPursuit05),					
				};			
		/// <summary>
		/// Eight steps at CUTSCENES[57], paired with msnWeatherManagament. PLAYER stays right while
		/// the left alternates between ChoppyTalk, at the first, fifth and eighth steps, and
		/// BobbyTalk for the others.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE58 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ChoppyTalk, PLAYER, LocID.CutsceneWeatherManagement01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneWeatherManagement02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneWeatherManagement03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneWeatherManagement04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ChoppyTalk, PLAYER, LocID.CutsceneWeatherManagement05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneWeatherManagement06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.BobbyTalk, PLAYER, LocID.CutsceneWeatherManagement07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ChoppyTalk, PLAYER, LocID.CutsceneWeatherManagement08),					
				};							
				
		/// <summary>
		/// Six steps at CUTSCENES[58], paired with msnSupplyRaiders. Every step is ShopkeeperTalk
		/// with PLAYER. The missing comma after the final element has no effect.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE59 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneSupplyRaiders01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneSupplyRaiders02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneSupplyRaiders03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneSupplyRaiders04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneSupplyRaiders05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ShopkeeperTalk, PLAYER, LocID.CutsceneSupplyRaiders06)					
				};									
		/// <summary>
		/// Eight steps at CUTSCENES[59], paired with msnCloneWar. Every step is NurseTalk with
		/// PLAYER, keyed CutsceneCloneWar01 through CutsceneCloneWar08.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE60 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.NurseTalk, PLAYER, LocID.CutsceneCloneWar08)					
				};									
			
		/// <summary>
		/// Twenty-three steps at CUTSCENES[60], paired in CUTSCENE_UNLOCK_REQUIREMENT with
		/// LocID.mnuConfirm. UnknownIdle fills the right at the second and third steps, and the
		/// Agent holds it from the fourth to the end. The last three steps leave the left at
		/// TransceivernpcsAnimList.None, so the table ends with no Colonel and no PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE61 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutscenceLiveAndLetDie01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutscenceLiveAndLetDie02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.UnknownIdle, LocID.CutscenceLiveAndLetDie03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie10),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie11),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie12),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie13),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie14),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie15),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie16),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie17),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie18),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie19),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie20),					
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.AgentIdle, LocID.CutscenceLiveAndLetDie21),					
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie22),					
					new CutsceneStepInfo(TransceivernpcsAnimList.None, TransceivernpcsAnimList.AgentTalk, LocID.CutscenceLiveAndLetDie23),							
				};									
		/// <summary>
		/// Ten steps at CUTSCENES[61], paired with msnInDaHouse. The Colonel and the Spy alternate
		/// between PLAYER steps at either end. The fifth step is ColonelIdle with SpyIdle, and the
		/// sixth and seventh are both SpyTalk.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE62 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneNewMission01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneNewMission02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.SpyIdle, LocID.CutsceneNewMission03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneNewMission04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyIdle, LocID.CutsceneNewMission05),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneNewMission06),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneNewMission07),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.SpyIdle, LocID.CutsceneNewMission08),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutsceneNewMission09),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutsceneNewMission10),					
				}; 								
		/// <summary>
		/// Five steps at CUTSCENES[62], the last table, paired with msnSteelSoldierSmash. The
		/// Colonel and the Spy alternate between opening and closing ColonelTalk steps with PLAYER.
		/// </summary>
		private static readonly CutsceneStepInfo[] CUTSCENE63 = new CutsceneStepInfo[] 
				{
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutscenePostNewMission01),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutscenePostNewMission02),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, TransceivernpcsAnimList.SpyIdle, LocID.CutscenePostNewMission03),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelIdle, TransceivernpcsAnimList.SpyTalk, LocID.CutscenePostNewMission04),					
					new CutsceneStepInfo(TransceivernpcsAnimList.ColonelTalk, PLAYER, LocID.CutscenePostNewMission05),					
				}; 										

		/// <summary>
		/// Collects the 63 tables in numeric order, so CUTSCENEnn sits at index nn−1; CUTSCENE27,
		/// for example, is at [26] with 31 steps, and the tables hold 613 steps in all. This field
		/// must stay below every table, because static initializers run in textual order and, if
		/// moved above, it would capture null references. Its elements are the same array objects
		/// as the private fields, not copies. Indexes outside 0 to 62 throw
		/// IndexOutOfRangeException, and no table is empty, so [i][0] exists for each valid i.
		/// </summary>
		public static readonly CutsceneStepInfo[][] CUTSCENES = 
															{ CUTSCENE01, CUTSCENE02, CUTSCENE03, CUTSCENE04, CUTSCENE05, 
															  CUTSCENE06, CUTSCENE07, CUTSCENE08, CUTSCENE09, CUTSCENE10,
															  CUTSCENE11, CUTSCENE12, CUTSCENE13, CUTSCENE14, CUTSCENE15,
															  CUTSCENE16, CUTSCENE17, CUTSCENE18, CUTSCENE19, CUTSCENE20,
															  CUTSCENE21, CUTSCENE22, CUTSCENE23, CUTSCENE24, CUTSCENE25,
															  CUTSCENE26, CUTSCENE27, CUTSCENE28, CUTSCENE29, CUTSCENE30,
															  CUTSCENE31, CUTSCENE32, CUTSCENE33, CUTSCENE34, CUTSCENE35,
															  CUTSCENE36, CUTSCENE37, CUTSCENE38, CUTSCENE39, CUTSCENE40,
															  CUTSCENE41, CUTSCENE42, CUTSCENE43, CUTSCENE44, CUTSCENE45,
															  CUTSCENE46, CUTSCENE47, CUTSCENE48, CUTSCENE49, CUTSCENE50,
															  CUTSCENE51, CUTSCENE52, CUTSCENE53, CUTSCENE54, CUTSCENE55,
															  CUTSCENE56, CUTSCENE57, CUTSCENE58, CUTSCENE59, CUTSCENE60,
															  CUTSCENE61, CUTSCENE62, CUTSCENE63};
		/// <summary>
		/// Holds 63 LocID values, the same count as CUTSCENES, so position i here lines up with
		/// CUTSCENES[i]. For example, [0] is LocID.Count beside CUTSCENE01, [26] is msnIntro beside
		/// CUTSCENE27, and [62] is msnSteelSoldierSmash beside CUTSCENE63. Nothing ties the two
		/// lengths together at compile time. Inserting or removing a cutscene therefore means
		/// editing both arrays at the same position; otherwise every later pair shifts by one. As
		/// with CUTSCENES, readonly does not stop its elements from being overwritten.
		/// </summary>
		public static readonly LocID[] CUTSCENE_UNLOCK_REQUIREMENT = 
		{
			LocID.Count,
			LocID.msnSteelSoldier, 
			LocID.msnTheBiologist, 
			LocID.msnTheSnitch, 
			LocID.msnVivaLaResistance,
			LocID.msnEvictionNotice,
			LocID.msnFatalInformation,
			LocID.msnBattleCity,
			LocID.msnEngineerOfWar, 
			LocID.msnFlameOn,
			LocID.msnBaronsWarRoom, 
			LocID.msnNoNegotiation,
			LocID.msnElectricDuo, 
			LocID.msnSoldierofFire,
			LocID.msnResistanceDoomed, 
			LocID.msnArmoredGuardians, 
			LocID.msnPowerhouseAlpha, 
			LocID.msnTheGuardDog, 
			LocID.msnTheThinktank, 
			LocID.msnExtractionPrime, 
			LocID.msnUnitZero, 
			LocID.msnTheBaronBattle, 
			LocID.msnTheHolyGlades, 
			LocID.msnHiddenKnowledge, 
			LocID.msnBiologistMIA, 
			LocID.msnKingsofViolence, 
			LocID.msnIntro, 
			LocID.msnGunsNBlades, 
			LocID.msnSaveIronside, 
			LocID.msnTortureCabin, 
			LocID.msnRawMaterials, 
			LocID.msnTreasureHunter, 
			LocID.msnSpelunker, 
			LocID.msnCampMakeover, 
			LocID.msnClearForLanding, 
			LocID.msnUnderSiege, 
			LocID.msnHotDiversion, 
			LocID.msnXFile, 
			LocID.msnLawlessMIA, 
			LocID.msnDamIntruder, 
			LocID.msnTheBlueprintScheme, 
			LocID.msnTheCodeBreakers, 
			LocID.msnIntotheFacility, 
			LocID.msnTerminalTermination, 
			LocID.msnBattleForTheArk, 
			LocID.msnDeadAlive, 
			LocID.msnSystemShutdown, 
			LocID.msnLabofHorrors, 
			LocID.msnOperationWoof, 
			LocID.msnComputerCrash, 
			LocID.msnSteelSoldierSquad, 
			LocID.msnSavingMissZero, 
			LocID.msnMandrakeInfestation, 
			LocID.msnHellishHarrier, 
			LocID.msnOccupyOldTemple, 
			LocID.msnTheFallenKings, 
			LocID.msnSpeedPursuit, 
			LocID.msnWeatherManagament, 
			LocID.msnSupplyRaiders, 
			LocID.msnCloneWar,
			LocID.mnuConfirm,
			LocID.msnInDaHouse,
			LocID.msnSteelSoldierSmash
		};
	}
}
