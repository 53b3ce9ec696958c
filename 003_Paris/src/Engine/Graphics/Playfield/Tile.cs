using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Physic;

namespace Paris.Engine.Graphics.Playfield
{
    /// <summary>
    /// One cell of a tile layer: the tile id in the tileset (0 is empty) and how it is mirrored.
    /// On the collision layer the id also picks the collision mask and speed modifier from
    /// CollisionMaskData, whose tables start at tile 1 (Solid): tile n reads entry n - 1.
    /// </summary>
    public struct Tile
    {
        public int tileId;
        public SpriteEffects effect;
        public int textureID;

        /// <summary>
        /// The empty tile and ids past the end of the mask table collide with nothing.
        /// </summary>
        public PlayfieldMask Mask
        {
            get
            {
                if (tileId > 0 && tileId <= CollisionMaskData.TILECOLLISION_MASK.Length)
                {
                    return CollisionMaskData.TILECOLLISION_MASK[tileId - 1];
                }
                return PlayfieldMask.NONE;
            }
        }

        /// <summary>
        /// Ids past the end of the modifier table stop movement like a plain solid tile.
        /// </summary>
        public SpeedModifer Modifier
        {
            get
            {
                if (tileId > 0 && tileId <= CollisionMaskData.TILE_SPEED_MODIFIERS.Length)
                {
                    return CollisionMaskData.TILE_SPEED_MODIFIERS[tileId - 1];
                }
                return SpeedModifer.Stop;
            }
        }

        /// <summary>
        /// True when the tile shares a bit with the given mask.
        /// </summary>
        public bool CollidableWithTile(PlayfieldMask i_mask)
        {
            return (Mask & i_mask) != 0;
        }

        /// <summary>
        /// Signed distance the rectangle (placed at i_vPos) must move on X to leave the tile; 0
        /// when they do not overlap or only touch.
        /// </summary>
        public float GetHorizontalIntersectionDepth(Vector2 i_vPos, Rectangle i_rect, Rectangle i_tileBounds)
        {
            float halfWidthA = i_rect.Width / 2f;
            float halfWidthB = i_tileBounds.Width / 2f;

            float centerA = i_vPos.X + i_rect.Left + halfWidthA;
            float centerB = i_tileBounds.Left + halfWidthB;

            float distanceX = centerA - centerB;
            float minDistanceX = Math.Abs(halfWidthA) + Math.Abs(halfWidthB);
            if (Math.Abs(distanceX) >= minDistanceX)
                return 0;

            // The other axis must overlap too, or the rectangle only passes beside the tile.
            if (GetOverlap(i_vPos.Y + i_rect.Top, i_rect.Height, i_tileBounds.Top, i_tileBounds.Height) == 0)
                return 0;

            return distanceX > 0 ? (minDistanceX - distanceX) : (-minDistanceX - distanceX);
        }

        /// <summary>
        /// Signed distance the rectangle (placed at i_vPos) must move on Y to leave the tile; 0
        /// when they do not overlap or only touch.
        /// </summary>
        public float GetVerticalIntersectionDepth(Vector2 i_vPos, Rectangle i_rect, Rectangle i_tileBounds)
        {
            float halfHeightA = i_rect.Height / 2f;
            float halfHeightB = i_tileBounds.Height / 2f;

            float centerA = i_vPos.Y + i_rect.Top + halfHeightA;
            float centerB = i_tileBounds.Top + halfHeightB;

            float distanceY = centerA - centerB;
            float minDistanceY = Math.Abs(halfHeightA) + Math.Abs(halfHeightB);
            if (Math.Abs(distanceY) >= minDistanceY)
                return 0;

            if (GetOverlap(i_vPos.X + i_rect.Left, i_rect.Width, i_tileBounds.Left, i_tileBounds.Width) == 0)
                return 0;

            return distanceY > 0 ? (minDistanceY - distanceY) : (-minDistanceY - distanceY);
        }

        private static float GetOverlap(float i_fStartA, float i_fSizeA, float i_fStartB, float i_fSizeB)
        {
            return Math.Max(0, Math.Min(i_fStartA + i_fSizeA, i_fStartB + i_fSizeB) - Math.Max(i_fStartA, i_fStartB));
        }
    }
}
