/*
 * Carries transceiver calls in two ways. TransceiverParamInfo wraps a TransceiverCall so it can
 * travel with a message as its extra info. TransceiverData holds a fixed table describing each
 * call. Every table entry bundles the localized name, talk, description, failure and confirmation
 * text with a BP cost, the idle animation shown for the caller, and an ItemType to supply. The
 * table is built once, by the static initializer.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.Messaging;

namespace Paris.Game.Data
{
    /// <summary>
    /// Subclasses MessageExtraInfo so a chosen call can be attached to a message; the public Call
    /// field is the only data it adds.
    /// </summary>
    public class TransceiverParamInfo : MessageExtraInfo { 
        public TransceiverCall Call;
        public TransceiverParamInfo(TransceiverCall i_call) 
        { 
            Call = i_call;
        }
    }

    public class TransceiverData
    {
        /// <summary>
        /// This is a compile-time constant, so the value 8 is baked into any assembly that uses it
        /// at build time, and changing it means rebuilding those users.
        /// </summary>
        public const int NUMBER_BATTERIES = 8;

        /// <summary>
        /// A value type: reading an element of TRANSCEIVERCALL_INFO yields a copy, so changing
        /// fields on that copy leaves the table untouched, while assigning through the array index
        /// does change it.
        /// </summary>
        public struct TransceiverInfo
        {
            public LocID Name;
            public LocID Talk;
            public LocID Fail;
            public LocID Confirm;
            public LocID Description;
            public int BPCost;
            public AnimationData.TransceivernpcsAnimList NPC;
            public ItemType SupplyItem;

            /// <summary>
            /// Parameter order is name, talk, description, fail, confirm, which differs from the
            /// field order. The third argument is the description, not the fail text, so new
            /// entries must follow the parameter list.
            /// </summary>
            public TransceiverInfo(LocID i_name, LocID i_talk, LocID i_desc, LocID i_fail, LocID i_confirm, int i_bpCost, AnimationData.TransceivernpcsAnimList i_npc, ItemType i_spawnItem)
            {
                Name = i_name;
                Description = i_desc;
                Talk = i_talk;
                Fail = i_fail;
                Confirm = i_confirm;
                BPCost = i_bpCost;
                NPC = i_npc;
                SupplyItem = i_spawnItem;
            }
        }

        /// <summary>
        /// Nine positional entries with no key, so inserting or reordering shifts every later
        /// index. All of them use trncvrBatteryLow as Fail. The last three reuse trncvrBobbyConfirm
        /// and pass one LocID as both Talk and Description. BPCost is 0 for the last four entries
        /// and 1, 3 or 5 for the others.
        /// </summary>
        public static readonly TransceiverInfo[] TRANSCEIVERCALL_INFO = {
         //   Name Of Transceiver NPC, Conversation ID, Description Of Call, Battery Low Convo, Order Confirm Convo, BP Cost, Idle Animation, Delivered Item
            new TransceiverInfo(LocID.npcRadioOperator, LocID.trncvrOperatorTalk,       LocID.trncvrOperatorDescription, LocID.trncvrBatteryLow, LocID.trncvrOperatorConfirm, 1, AnimationData.TransceivernpcsAnimList.OperatorIdle, ItemType.None),           //operator
            new TransceiverInfo(LocID.npcNurse, LocID.trncvrNurseTalk,                  LocID.trncvrNurseDescription,       LocID.trncvrBatteryLow, LocID.trncvrNurseConfirm, 3, AnimationData.TransceivernpcsAnimList.NurseIdle, ItemType.FirstAid),      //nurse
            new TransceiverInfo(LocID.mnuShop, LocID.trncvrShopkeeperTalk,              LocID.trncvrShopkeerperDescription, LocID.trncvrBatteryLow, LocID.trncvrShopkeeperConfirm, 5, AnimationData.TransceivernpcsAnimList.ShopkeeperIdle, ItemType.C4Item),            //shopkeeper
            new TransceiverInfo(LocID.npcSpy, LocID.trncvrSpyBossTalk,                  LocID.trncvrSpyBossDescription,     LocID.trncvrBatteryLow, LocID.trncvrSpyBossConfirm, 3, AnimationData.TransceivernpcsAnimList.SpyIdle, ItemType.None),      //spy request
            new TransceiverInfo(LocID.npcSpy, LocID.trncvrSpyShockTalk,                 LocID.trncvrSpyShockDescription,    LocID.trncvrBatteryLow, LocID.trncvrSpyShockConfirm, 3, AnimationData.TransceivernpcsAnimList.SpyIdle, ItemType.ShockBombItem),      //spy shockbombs
            new TransceiverInfo(LocID.trncvrBobbyName, LocID.trncvrBobbyTalk,                    LocID.trncvrBobbyDescription,       LocID.trncvrBatteryLow, LocID.trncvrBobbyConfirm, 0, AnimationData.TransceivernpcsAnimList.BobbyIdle, ItemType.None),              //bobby guide
            new TransceiverInfo(LocID.TransceiverCyrus, LocID.TransceiverEasterEggCyrus,       LocID.TransceiverEasterEggCyrus,    LocID.trncvrBatteryLow, LocID.trncvrBobbyConfirm, 0, AnimationData.TransceivernpcsAnimList.CyrusIdle, ItemType.None),        //sterling codename cyrus, easter egg call
            new TransceiverInfo(LocID.TransceiverHayate, LocID.TransceiverEasterEggHayate,     LocID.TransceiverEasterEggHayate,   LocID.trncvrBatteryLow, LocID.trncvrBobbyConfirm, 0, AnimationData.TransceivernpcsAnimList.HayateIdle, ItemType.None),      //sterling codename Hayate, easter egg call
            new TransceiverInfo(LocID.npcJeanRamboisName, LocID.TransceiverEasterEggJeanRambois, LocID.TransceiverEasterEggJeanRambois,   LocID.trncvrBatteryLow, LocID.trncvrBobbyConfirm, 0, AnimationData.TransceivernpcsAnimList.JeanramboisIdle, ItemType.None),      //sterling fake name Jean Rambois, easter egg call
        };
    }
}
