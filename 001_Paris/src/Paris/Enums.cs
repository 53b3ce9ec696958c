using System;

using Paris.Engine;
using Paris.Engine.Types;
using Paris.Engine.Graphics;
using Paris.Engine.Physic;
using Paris.AnimationData;
using Microsoft.Xna.Framework;
using NLog;
using Microsoft.Xna.Framework.Graphics;

namespace Paris
{
    public enum FontID
    { 
        FONTS_JAP,
        FONTS_DEFAULT,
        Count
    };

    /// <summary>
    /// Values start right after the engine's packets (PacketType.Custom), so they do not clash with these.
    /// </summary>
    public enum GamePacketType
    {
        /// <summary>
        /// No data is associated with this one; subscribing to PacketFactory.UpdateMission with the
        /// logic you want to be executed on remote machines
        /// </summary>
        UpdateMission = Engine.System.Networking.PacketType.Custom,

        /// <summary>
        /// Used to sync fire of projectiles.  The data is setup as MKDamageInfo, 
        /// </summary>
        ShootProjectile,

        /// <summary>
        /// Used for triggering the quick-line popup on other players
        /// </summary>
        QuickLine,

        ShootGrenade,

        /// <summary>
        /// Used for triggering the transceiver dialogue on other players
        /// </summary> 
        UseTransceiver, 

        TeamHeal,

        Count
    }

    /// <summary>
    /// Values start at 7 and follow one another. Inserting an entry moves every later value, and
    /// values are sent as ints.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Sender: entityTrigger
        /// Recepient(s): Objects on Entity Trigger's path
        /// </summary>
        Trigger = 7,

        // Obsolete
        Win,

        // Obsolete
        Lose,

        /// <summary>
        /// Sender: MissionStateMission
        /// Recepient: ReportUDraw2d
        /// Extra Information used:
        ///		bool = true
        /// </summary>
        ShowMissionReport,

        /// <summary>
        /// Sender: MissionStateMission
        /// Recepient: ReportUScore2d
        /// </summary>
        GameOver,

        /// <summary>
        /// Sender: Any Damage Giver
        /// Recepient(s): Damage Taker
        /// </summary>
        DidDamage,

        /// <summary>
        /// Sender: Damage Taker
        /// Recepient(s): Any object to which damage taker is an owner 
        /// </summary>
        Died,

        AbductorHostageDied,

        /// <summary>
        /// Sender: MissionState2d
        /// Recepient(s): None
        /// </summary>
        StartingMission,

        /// <summary>
        /// Sender: AbductedActor
        /// Recepient(s): None
        /// </summary>
        Freed,

        /// <summary>
        /// Sender: Actor2d
        /// Recepient(s): Anybody
        /// </summary>
        Stunned,

        /// <summary>
        /// Sent when mission status changes in a way that requires UI update
        /// </summary>
        MissionUpdate,

        /// <summary>
        /// Object picks up on this (sound, possible animation)
        /// MissionState picks up on this to increment score and initiate pickup UI update
        /// </summary>
        Pickup,

        UpdateTent,

        /// <summary>
        /// Quit current mission and return to HQ or camp, saving current progress, if available
        /// </summary>
        QuitMissionAndSave,

        /// <summary>
        /// Quit current mission and return to HQ or camp
        /// </summary>
        QuitMission,

        UseSharedTry,

        UseTransceiver,

        Rescueing,

        Rescued,

        RescueFailed,

        DoneTalking,

        QuickLine,

        DeadForGood,

        Teleport,

        TeamHeal,

        LanguageChanged,

        Local_Inventory_Validate,

        LevelEnded,

        GameExit,

        Checkpoint,

        Save,

        AirstrikeRequest,

        PickupCleanup,

        DeflectKnife,

        VictoryComplete,

        ChangeSelectedItem,

        HUDMessageTap,

        DroppedC4,

        RiotShieldDestroyed,

        ApplyEquipment,

        PlayerStatUpdate,

        BossROFMutation,

        ActivateMissionCompletion,

        DeactivateMissionCompletion,

        PushDialog,

        SkipCurrentScene,

        Cinematic,

        POIForceScriptPhase,

        UpdateWpnStats,

        UpdateEquippedGuns,

        Count
    }
}
