/*
 * During the intro mission, spawns a C4 supply crate at its position once no C4 has been available
 * anywhere for a full second. Each tick it checks, in order, the first two equipped slots of every
 * player, C4 objects in the scene, pickups whose first type is C4, and active breakables that drop
 * C4. Any match resets the timer to 1; otherwise the timer counts down, a crate spawns at 0 and
 * the timer restarts at 1. Outside the intro the timer is left alone.
 */
using System.Collections.Generic;
using System.Linq;

using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Paris.Engine.Scene;

namespace Paris.Game.Actor.Objects
{
    public class TutorialC4Spawner : GameObject2d
    {
        /// <summary>
        /// Seconds left before a crate spawns while no C4 is found; set back to 1 whenever one is
        /// found.
        /// </summary>
        public float localTimer = 1;

        public override void Reset()
        {
            base.Reset();
            localTimer = 1;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            bool spawn = true;
            if (Data.MissionData.OnIntro)
            {
                foreach (Player player in PlayerSpawner.Singleton.Players)
                {
                    // Only equipped slots 0 and 1 are checked, so each player's inventory is
                    // expected to hold at least two.
                    for (int i = 0; i < 2; i++)
                    {
                        if (player.Invntry.EquippedItems[i].ItmType == Data.ItemType.C4Item)
                            spawn = false;
                    }
                }

                if (spawn) // check for existing C4 spawns in the scene
                {
                    List<C4> C4s = Scene2d.Active.GetGameObjectsOfType<C4>().ToList();
                    spawn = C4s == null || C4s.Count == 0;
                    if (spawn)  // check for pickup C4 spawns in the scene
                    {
                        List<Pickup> pickups = Scene2d.Active.GetGameObjectsOfType<Pickup>().ToList();
                        if (pickups != null && pickups.Count > 0)
                        {
                            foreach (Pickup pickup in pickups)
                            {
                                // Only the first entry of PickupType is compared.
                                if (pickup.PickupType != null && pickup.PickupType[0] == Data.ItemType.C4Item)
                                    spawn = false;
                            }
                        }
                        if (spawn) // finally check for breakables with a C4 as drop available
                        {
                            List<BreakableObject> breakables = Scene2d.Active.GetGameObjectsOfType<BreakableObject>().ToList();
                            if (breakables != null && breakables.Count > 0)
                            {
                                foreach (BreakableObject breakable in breakables)
                                {
                                    if (breakable.Active
                                    && breakable.GetItemDrop() == Data.ItemType.C4Item)
                                        spawn = false;
                                }
                            }
                        }
                    }
                }
                if (spawn)
                {
                    localTimer -= i_fDeltaTime;
                }
                else localTimer = 1;

                // At 60 frames per second with nothing found, the timer reaches 0 after about 60
                // ticks and the crate spawns; restarting the timer keeps a crate from spawning on
                // every following frame.
                if (localTimer <= 0)
                {
                    Player.SpawnSupplyCrateAtPos(Data.ItemType.C4Item, this.Position, true);
                    localTimer = 1;
                }
            }
        }
        /// <summary>
        /// Texture shown for this object in the editor.
        /// </summary>
        public override string GetEditorTexture()
        {
            return @"2d\Animations\GameObjects\Items\C4\C4Texture";
        }
    }

}
