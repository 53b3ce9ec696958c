/*
 * Spawns pooled debris pieces and gives each one a random throw and a random animation for its
 * material. Spawn with a zone picks a random point for each piece and calls the position overload
 * once per piece. That overload takes objects from the pool, sets Material, then calls Throw.
 * Throw launches the piece and picks an animation index from the static per-material range table
 * that the first constructor builds.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine.Scene;
using Paris.Game.Data;
using System;
using System.Collections.Generic;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Spawns debris from materials like metal, wood, concrete and rock.
    /// </summary>
    public class DebrisFX : GameFX
    {
        public static readonly String DEBRIS_PROJECT_PATH = @"FX\Debris";
        public enum Materials
        {
            Bricks = 0,
            Metal,
            Wood,
            Rock,
            MaterialCrate,
            SupplyCrate,
            RockBlock,
            Glass,
        };

        private struct AnimRange
        {
            public int First, Last;
        }

        /// <summary>
        /// Filled once, by the first DebrisFX constructed, and shared by all instances. The ranges
        /// are not in enum order: RockBlock uses 14..16 while Rock uses 23..25.
        /// </summary>
        private static Dictionary<Materials, AnimRange> msAnims;

        public Materials Material { get; set; }

        public DebrisFX()
        {
            Material = Materials.Metal;

            if (msAnims == null)
            {
                msAnims = new Dictionary<Materials, AnimRange>();
                msAnims.Add(Materials.Bricks, new AnimRange() { First = 0, Last = 3 });
                msAnims.Add(Materials.Metal, new AnimRange() { First = 4, Last = 10 });
                msAnims.Add(Materials.Wood, new AnimRange() { First = 11, Last = 13 });
                msAnims.Add(Materials.Rock, new AnimRange() { First = 23, Last = 25 });
                msAnims.Add(Materials.MaterialCrate, new AnimRange() { First = 17, Last = 19 });
                msAnims.Add(Materials.SupplyCrate, new AnimRange() { First = 20, Last = 22 });
                msAnims.Add(Materials.RockBlock, new AnimRange() { First = 14, Last = 16 });
                msAnims.Add(Materials.Glass, new AnimRange() { First = 26, Last = 29 });
            }
        }

        public static void Spawn(Materials material, int count, float impulse, Rectangle zone, Vector3 direction, float angleSpread)
        {
            for (int i = 0; i < count; i++)
            {
                var position = ParisMath.ToVector3(ParisMath.GetRandom(zone));
                Spawn(material, 1, impulse, position, direction, angleSpread);
            }
        }

        public static void Spawn(Materials material, int count, float impulse, Vector3 position, Vector3 direction, float angleSpread)
        {
            // Each pass takes one object from the pool at the debris path, so a count of zero or
            // less spawns nothing. The pooled object must be a DebrisFX for the cast to give a
            // non-null value.
            while (count > 0)
            {
                var debris = GameObjectPoolManager.Singleton.SpawnObject(DEBRIS_PROJECT_PATH, position, false, false) as DebrisFX;
                // Material must be set before Throw, because Throw looks up the animation range
                // from it.
                debris.Material = material;
                Vector3 _3dImpulse = ParisMath.GetRandom(direction, angleSpread) * impulse;
                // Multiplying by UnitX keeps only the X part of the impulse, so an impulse of
                // (3,-5,0) adds (3,0,0) to the gravity cap.
                Vector3 maxSpeed = PlayerSettings.GRAVITY_MAX + _3dImpulse * Vector3.UnitX;
                debris.Throw(_3dImpulse, maxSpeed);
                count--;
            }
        }

        public override void Throw(Vector3 impulse, Vector3 maxSpeed)
        {
            base.Throw(impulse, maxSpeed);
            Animator.CurrentAnimation = ParisMath.GetRandom(msAnims[Material].First, msAnims[Material].Last);
        }
    }
}
