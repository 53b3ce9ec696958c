
/*
 * Transceivernpcs clips valued 0 to 50 by position, mostly as an Idle entry followed by a Talk
 * entry for each character.
 */
namespace Paris.AnimationData
{
    public enum TransceivernpcsAnimList
    {
        /// <summary>
        /// None takes 0, the enum's default value, so the first pair starts with BobbyIdle at 1.
        /// </summary>
        None,
        BobbyIdle,
        BobbyTalk,
        ChoppyIdle,
        ChoppyTalk,
        ColonelIdle,
        ColonelTalk,
        /// <summary>
        /// EmpressIdle and KingIdle have no Talk entry, which shifts the pairing so that
        /// OperatorIdle lands on 9.
        /// </summary>
        EmpressIdle,
        KingIdle,
        OperatorIdle,
        OperatorTalk,
        SpyIdle,
        SpyTalk,
        BaronIdle,
        BaronTalk,
        UnknownIdle,
        UnknownTalk,
        GunsmithIdle,
        GunsmithTalk,
        KnifeexpertIdle,
        KnifeexpertTalk,
        BiologistIdle,
        BiologistTalk,
        CookIdle,
        CookTalk,
        DogIdle,
        DogTalk,
        FashionIdle,
        FashionTalk,
        MandrakesIdle,
        MandrakesTalk,
        NurseIdle,
        NurseTalk,
        PatrolIdle,
        PatrolTalk,
        ResistanceIdle,
        ResistanceTalk,
        ShopkeeperIdle,
        ShopkeeperTalk,
        CyrusIdle,
        CyrusTalk,
        HayateIdle,
        HayateTalk,
        JeanramboisIdle,
        JeanramboisTalk,
        NeilIdle,
        NeilTalk,
        AgentIdle,
        AgentTalk,
        /// <summary>
        /// QuinnIdle and RobotIdle also stand alone without a Talk entry and take the last values,
        /// 49 and 50.
        /// </summary>
        QuinnIdle,
        RobotIdle
    }
}
