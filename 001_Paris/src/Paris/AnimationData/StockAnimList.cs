
/*
 * Stock animation clips, one entry per name and mostly prefixed Stock, valued 0 to 64 in
 * declaration order.
 */
namespace Paris.AnimationData
{
    public enum StockAnimList
    {
        Stockarmadilloshot,
        Stockartilleryjager,
        Stockatomcollider,
        Stockberserker,
        Stockblackthorne,
        Stockblizzard,
        Stockcrimsondragon,
        Stockcrushercannon,
        Stockdunali,
        Stockfacommando,
        Stockfirestarter,
        Stockfreedomfighter,
        Stockgrinder,
        Stockhappybirthday,
        Stockheavenlyspear,
        Stockk9interceptor,
        Stockkarabiner,
        Stocklivewire,
        Stockm16,
        Stockm40rifle,
        Stockmach20,
        Stockmagmastorm,
        Stockmandragora,
        Stockmetalwolf,
        Stockminigun,
        Stockmunstershot,
        Stockocp90,
        Stockpatrolrifle,
        Stockpayback,
        Stockpython,
        Stockreconrifle,
        Stockreyder47,
        Stocksabotage,
        Stockscanrifle,
        Stockshockwave,
        Stockslimer,
        Stockspartan,
        Stockspecopsrifle,
        Stockspiralrifle,
        Stockstriker,
        Stocksturmrifle,
        Stockswat12,
        Stocktermination,
        Stocktommygun,
        Stocktoxictempest,
        Stocktrencher,
        Stockwarhammer,
        /// <summary>
        /// Stockabsolutezero is 47; the entries above run alphabetically, but from here on they do
        /// not, so look values up instead of working them out from a name.
        /// </summary>
        Stockabsolutezero,
        Stockchoppy,
        Stockgrimreaper,
        Stockjudgementday,
        Stockkingcobra,
        Stockmissilefury,
        Stockquantumraider,
        Stockkickmaster,
        /// <summary>
        /// Eliminatorstock (55) and Neilstock (56) put the name before "stock", unlike their
        /// neighbours.
        /// </summary>
        Eliminatorstock,
        Neilstock,
        Stockpowergauntlet,
        Stocksupertimeforce,
        Stockharvester,
        Stockjoker,
        Stockmaneater,
        Stockprestige,
        Stocksupernova,
        /// <summary>
        /// Stockfoamisher is last at 64; new entries appended after it leave every earlier value
        /// unchanged.
        /// </summary>
        Stockfoamisher
    }
}
