/*
 * Maps controller and menu actions to numbers and localisation labels. GameKeys values start at 4
 * so that each value indexes KEY_LOC_IDS directly. Slots 0 to 3 of that table hold the four
 * direction labels, which have no GameKeys member.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data
{
	public class GameKeysData
	{
		public enum GameKeys
		{
			Confirm = 4,
			Cancel,
			Jump,
			Shoot,
			Roll,
			Melee,
			Reload,
			StartMenu,
			SubMenu,
            SpeakMenu,
            SwitchToGun,
            SwitchToTransceiver,
            SwitchToLeftItemSlot,
            SwitchToRightItemSlot,
            ShowInventory,
            MenuUp,
            MenuLeft,
            MenuDown,
            MenuRight,
            MenuAction,
            CameraUp,
            CameraLeft,
            CameraDown,
            CameraRight,
            /// <summary>
            /// Count is 28, which equals the length of KEY_LOC_IDS.
            /// </summary>
            Count
		};

        /// <summary>
        /// Holds 21 integers, fewer than the 28 slots of KEY_LOC_IDS.
        /// </summary>
        public static readonly int[] MENU_KEYBOARD_BUTTONS =
        {
            5,
            4,
            7,
            23,
            23,
            23,
            23,
            7,
            18,
            12,
            6,
            1,
            3,
            0,
            2,
            9,
            8,
            10,
            13,
            1,
            1
        };

        /// <summary>
        /// Example: GameKeys.Jump is 6, and entry 6 here is gkeysJump; Cancel (5) maps to the
        /// generic mnuBack label.
        /// </summary>
        public static readonly LocID[] KEY_LOC_IDS =
        {
            LocID.gkeysUp,
            LocID.gkeysLeft,
            LocID.gkeysDown,
            LocID.gkeysRight,
            LocID.mnuConfirm,
            LocID.mnuBack,
            LocID.gkeysJump,
            LocID.gkeysShoot,
            LocID.gkeysRoll,
            LocID.gkeysMelee,
            LocID.gkeysReload,
            LocID.gkeysStartMenu,
            LocID.gkeysSubMenu,
            LocID.gkeysSpeak,
            LocID.gkeysSwitchGun,
            LocID.gkeysSwitchTransceiver,
            LocID.gkeysSwitchItemLeft,
            LocID.gkeysSwitchItemRight,
            LocID.gkeysShowInventory,
            LocID.gkeysMenuUp,
            LocID.gkeysMenuLeft,
            LocID.gkeysMenuDown,
            LocID.gkeysMenuRight,
            LocID.gkeysMenuAction,
            LocID.gkeysCameraUp,
            LocID.gkeysCameraLeft,
            LocID.gkeysCameraDown,
            LocID.gkeysCameraRight
        };
	}
}
