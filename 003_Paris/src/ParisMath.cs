/*
 * Static math helpers and extension methods for XNA vectors, points and rectangles: angle
 * constants and conversions, a shared seeded random generator, segment intersection,
 * interpolation, angle snapping, clamping and facing-dependent mirroring. Every random helper
 * draws from one Random that Randomize creates; called before that, they throw
 * NullReferenceException. Facing mirrors flip X around zero, so offsets and boxes are expressed
 * relative to an actor and then moved to its position with OffsetExt.
 */
using Microsoft.Xna.Framework;

using NLog;

using Paris.System.Helper;

using System;

namespace Paris
{
    public static class ParisMath
    {
        public const float TwoPi = MathHelper.TwoPi;
        public const float Pi = MathHelper.Pi;
        public const float HalfPi = MathHelper.PiOver2;
        public const float QuarterPi = MathHelper.PiOver4;
        /// <summary>
        /// π/8, half of the π/4 step; SnapAngleToQuarterPi uses it as its rounding threshold.
        /// </summary>
        public const float EigthPi = MathHelper.PiOver4 / 2.0f;

        private static Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Null until Randomize; the same seed replays the same sequence of results.
        /// </summary>
        private static Random m_random = null;

        public static void Randomize(int i_iRandomSeed)
        {
            m_random = new Random(i_iRandomSeed);
            log.Info("New random seed set to {0}", i_iRandomSeed);
        }

        /// <summary>
        /// Fractional part with the sign kept, since Truncate rounds toward zero: 2.75 gives 0.75
        /// and -2.75 gives -0.75.
        /// </summary>
        public static float GetDecimals(float i_fValue)
        {
            return (i_fValue - (float)Math.Truncate(i_fValue));
        }

        /// <summary>
        /// One hex digit to its value: '7' gives 7, and 'b' is upper-cased to 'B' and gives 11.
        /// Characters that aren't hex digits are not checked.
        /// </summary>
        public static byte HexToByte(char i_char)
        {
            i_char = char.ToUpper(i_char);
            return (byte)((i_char < 'A') ? (i_char - '0') : (0xA + (i_char - 'A')));
        }

        /// <summary>
        /// Both bounds are inclusive: Random.Next excludes its upper bound, hence the +1, so (1, 6)
        /// can return 6.
        /// </summary>
        public static int GetRandom(int i_iStart, int i_iEnd)
        {
            int randomNumber = m_random.Next(i_iStart, i_iEnd + 1);

            return randomNumber;
        }

        /// <summary>
        /// In [0, 1): 0 can come out, 1 never does.
        /// </summary>
        public static double GetRandom()
        {
            double randomNumber = m_random.NextDouble();

            return randomNumber;
        }

        /// <summary>
        /// Normalizes dir and rotates it about Z by a random angle in [-spread/2, spread/2] taken
        /// in steps of spread/100, since GetRandom(-50, 50) / 100 runs from -0.5 to 0.5.
        /// </summary>
        public static Vector3 GetRandom(this Vector3 dir, float spread)
        {
            Vector3 result = dir;
            float r = GetRandom(-50, 50) / (float)100;
            Matrix mat = Matrix.CreateRotationZ((r * spread));
            result.Normalize();
            result = Vector3.Transform(result, mat);
            return result;
        }

        /// <summary>
        /// Solves a1 + t·b = b1 + u·d with 2D cross products, and both t and u must lie in [0, 1]
        /// for the hit to fall on both segments. For (0,0)-(2,2) against (0,2)-(2,0): b=(2,2),
        /// d=(2,-2), cross -8, c=(0,2), t = (0·-2 − 2·2)/-8 = 0.5, giving (1,1).
        /// </summary>
        public static bool Intersects(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, out Vector2 intersection)
        {
            intersection = Vector2.Zero;

            Vector2 b = a2 - a1;
            Vector2 d = b2 - b1;
            float bDotDPerp = b.X * d.Y - b.Y * d.X;

            // if b dot d == 0, it means the lines are parallel so have infinite intersection points
            if (bDotDPerp == 0.0f)
            {
                // Collinear overlapping segments also end here and count as no intersection.
                return false;
            }

            Vector2 c = b1 - a1;
            float t = (c.X * d.Y - c.Y * d.X) / bDotDPerp;
            if (t < 0.0f || t > 1.0)
            {
                return false;
            }

            float u = (c.X * b.Y - c.Y * b.X) / bDotDPerp;
            if (u < 0.0f || u > 1)
            {
                return false;
            }

            intersection = a1 + t * b;
            return true;
        }

        public static float Lerp(double from, double to, double step)
        {
            // Not clamped, so a step outside [0, 1] extrapolates: from 10 to 20 at step 1.5 gives
            // 25. The maths is done in double and only the result is cast to float.
            return (float)((to - from) * step + from);
        }

        public static Vector3 Lerp(Vector3 from, Vector3 to, double step)
        {
            return new Vector3(Lerp(from.X, to.X, step), Lerp(from.Y, to.Y, step), Lerp(from.Z, to.Z, step));
        }

        public static Vector3 EaseTo(this Vector3 from, Vector3 to, double step)
        {
            return EaseTo(from, to, step, EasingType.Quadratic);
        }

        /// <summary>
        /// Eases each axis on its own through Easing.EaseInOut, using the same easing type for the
        /// in and out halves.
        /// </summary>
        public static Vector3 EaseTo(this Vector3 from, Vector3 to, double step, EasingType easing)
        {
            Vector3 output = Vector3.Zero;
            output.X = Easing.EaseInOut((double)from.X, (double)to.X, step, easing, easing);
            output.Y = Easing.EaseInOut((double)from.Y, (double)to.Y, step, easing, easing);
            output.Z = Easing.EaseInOut((double)from.Z, (double)to.Z, step, easing, easing);
            return output;

        }

        public static float DegreeToRadian(float i_degree)
        {
            // The factor is π/180; RadianToDegree divides by the same float, so a round trip
            // returns the input up to float rounding.
            return 0.017453292f * i_degree;
        }

        public static float RadianToDegree(float i_radian)
        {
            return i_radian / 0.017453292f;
        }

        public static float SnapAngleToQuarterPi(float radian)
        {
            // Rounds to a multiple of π/4: a remainder below π/8 rounds down, anything else rounds
            // up. For 0.5 rad the remainder 0.5 exceeds π/8 ≈ 0.393, giving π/4. C# % keeps the
            // dividend's sign, so a negative angle always moves toward zero: -0.7 gives 0.
            float mod = radian % ParisMath.QuarterPi;
            return (mod < ParisMath.EigthPi) ? (radian - mod) : (radian + ParisMath.QuarterPi - mod);
        }
        
        public static float SnapAngleToHalfPi(float radian)
        {
            // Same rule with π/2 steps and π/4 as the threshold: 1.0 rad rounds up to π/2, and 0.7
            // rounds down to 0.
            float mod = radian % ParisMath.HalfPi;
            return (mod < ParisMath.QuarterPi) ? (radian - mod) : (radian + ParisMath.HalfPi - mod);
        }

        public static Vector2 Vector2FromAngle(float i_radian)
        {
            Vector2 v2 = Vector2.Zero;
            // Sin goes to X and Cos to Y, so angle 0 gives (0, 1) and π/2 gives (1, 0).
            v2.X = (float)Math.Sin(i_radian);
            v2.Y = (float)Math.Cos(i_radian);
            return v2;
        }

        public static Vector3 Vector3FromAngle(float i_radian)
        {
            return Vector2FromAngle(i_radian).ToVector3();
        }

        /// <summary>
        /// angle from horizontal axis
        /// </summary>
        public static float Angle(this Vector2 i_vector)
        {
            return ParisMath.AngleFrom(i_vector, Vector2.UnitX);
        }

        /// <summary>
        /// Returns 0 to 2pi, with only a.Y choosing the side. For example, (0, -1) against UnitX
        /// gives 3pi/2. A zero vector on either side gives 0.
        /// </summary>
        /// <summary>
        /// Angle of the X and Y components; Z is left out.
        /// </summary>
        public static float Angle(this Vector3 i_vector)
        {
            return Angle(new Vector2(i_vector.X, i_vector.Y));
        }

        /// <summary>
        /// Acos of the dot product only spans 0 to π; the sign of a.Y alone picks the other half,
        /// whatever b is. Normalize acts on the by-value copies, so the caller's vectors are
        /// unchanged.
        /// </summary>
        public static float AngleFrom(this Vector2 a, Vector2 b)
        {
            if (a == Vector2.Zero || b == Vector2.Zero)
            {
                return 0.0f;
            }

            a.Normalize();
            b.Normalize();

            float radian = 0.0f;

            float dotProduct = ParisMath.Dot(a, b);
            radian = (float)Math.Acos(dotProduct);
            if (a.Y < 0.0f)
                radian = ParisMath.TwoPi - radian;

            return radian;
        }

        public static float Dot(Vector2 i_v1, Vector2 i_v2)
        {
            return Vector2.Dot(i_v1, i_v2);
        }

        /// <summary>
        /// No check that min &lt;= max; if min &gt; max, values below min give min and all others
        /// give max.
        /// </summary>
        public static int Clamp(this int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            else if (value > max)
            {
                return max;
            }
            else
            {
                return value;
            }
        }
        
        public static float Clamp(this float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            else if (value > max)
            {
                return max;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// X may reach rect.X + Width and Y rect.Y + Height, so a point clamped to the right or
        /// bottom edge is still outside by Rectangle.Contains.
        /// </summary>
        public static Vector2 Clamp(this Vector2 value, Rectangle rect)
        {
            if (value.X < rect.X)
            {
                value.X = rect.X;
            }
            else if (value.X > (rect.X + rect.Width))
            {
                value.X = rect.X + rect.Width;
            }

            if (value.Y < rect.Y)
            {
                value.Y = rect.Y;
            }
            else if (value.Y > (rect.Y + rect.Height))
            {
                value.Y = rect.Y + rect.Height;
            }

            return value;
        }

        /// <summary>
        /// Z is kept as it is, only X and Y are brought inside the rectangle.
        /// </summary>
        public static Vector3 Clamp(this Vector3 value, Rectangle rect)
        {
            Vector2 clamped = Clamp(new Vector2(value.X, value.Y), rect);
            return new Vector3(clamped.X, clamped.Y, value.Z);
        }

        public static float Floor(this float value)
        {
            return (float)Math.Floor(value);
        }

        /// <summary>
        /// Math.Round rounds halves to even: 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static Vector2 Round(this Vector2 value)
        {
            return new Vector2((float)Math.Round(value.X), (float)Math.Round(value.Y));
        }

        /// <summary>
        /// For a single bit this toggles it. With a multi-bit mask it clears the bits only when all
        /// of them are set, otherwise it sets all of them: FlipBit(0b01, 0b11) gives 0b11.
        /// </summary>
        public static int FlipBit(int value, int bit)
        {
            if ((value & bit) == bit)
            {
                return value & ~bit;
            }
            else
            {
                return value | bit;
            }
        }


        #region ParisMath extentions

        /// <summary>
        /// Casting truncates toward zero, so (-0.5, 1.9) gives (0, 1).
        /// </summary>
        public static Point ToPoint(this Vector3 vect)
        {
            return new Point((int)vect.X, (int)vect.Y);
        }

        public static Point ToPoint(this Vector2 vect)
        {
            return new Point((int)vect.X, (int)vect.Y);
        }        

        public static Vector2 ToVector2(this Vector3 vect)
        {
            return new Vector2(vect.X, vect.Y);
        }

        public static Vector3 ToVector3(this Vector2 vect)
        {
            return new Vector3(vect.X, vect.Y, 0);
        }

        public static Vector3 InvertX(this Vector3 vect)
        {
            vect.X = -vect.X;
            return vect;
        }

        /// <summary>
        /// Mirrors only when facing left; facing right returns the vector untouched.
        /// </summary>
        public static Vector3 InvertFacing(this Vector3 vect, bool isFacingRight)
        {
            return isFacingRight ? vect : vect.InvertX();
        }

        public static Vector2 InvertX(this Vector2 vect)
        {
            vect.X = -vect.X;
            return vect;
        }

        public static Vector2 Offset(this Vector2 vect, Vector2 offset)
        {
            return new Vector2(vect.X + offset.X, vect.Y + offset.Y);
        }

        public static Vector2 Offset(this Vector2 vect, float X, float Y)
        {
            return new Vector2(vect.X + X, vect.Y + Y);
        }

        public static Vector2 InvertFacing(this Vector2 vect, bool isFacingRight)
        {
            return isFacingRight ? vect : vect.InvertX();
        }

        /// <summary>
        /// Integer coordinates only, and both bounds are inclusive, so a point can land on Right or
        /// Bottom, outside the rectangle by Contains.
        /// </summary>
        public static Vector2 GetRandom(this Rectangle i_range)
        {
            return new Vector2
            {
                X = GetRandom(i_range.Left, i_range.Right),
                Y = GetRandom(i_range.Top , i_range.Bottom)
            };
        }

        public static Vector3 ToVector3(this Point pts)
        {
            return new Vector3(pts.X, pts.Y, 0);
        }

        public static Vector3 Offset(this Vector3 vect, Vector3 offset)
        {
            return vect + offset;
        }

        public static Vector3 Offset(this Vector3 vect, float X, float Y)
        {
            return new Vector3(vect.X + X, vect.Y + Y, vect.Z);
        }
        public static Vector3 Offset(this Vector3 vect, float X, float Y, float Z)
        {
            return new Vector3(vect.X + X, vect.Y + Y, vect.Z + Z);
        }



        /// <summary>
        /// Mirrors the rectangle across X = 0 for a left-facing actor: X 10 with Width 20 (spanning
        /// 10 to 30) becomes X -30 (spanning -30 to -10).
        /// </summary>
        public static Rectangle Flip(this Rectangle rect, bool isFacingRight)
        {
            if (!isFacingRight)
            {
                rect.X = -(rect.Width + rect.X);
            }
            return rect;
        }

        /// <summary>
        /// Scales about the origin, truncating each field separately: (3, 3, 3, 3) at 0.5 gives (1,
        /// 1, 1, 1).
        /// </summary>
        public static Rectangle Scale(this Rectangle i_rect, float i_scale)
        {
            i_rect.X = (int)(i_rect.X * i_scale);
            i_rect.Y = (int)(i_rect.Y * i_scale);
            i_rect.Width = (int)(i_rect.Width * i_scale);
            i_rect.Height = (int)(i_rect.Height * i_scale);
            return i_rect;
        }

        public static bool Contains(this Rectangle r, Vector2 pos)
        {
            // The point is truncated toward zero first, so (-0.5, 0) is tested as (0, 0).
            return r.Contains(pos.ToPoint());
        }

        public static bool Contains(this Rectangle r, Vector3 pos)
        {
            return r.Contains(pos.ToPoint());
        }

        public static Rectangle OffsetExt(this Rectangle rect, Vector3 pos)
        {
            rect.X = rect.X + (int)pos.X; //offest no flipping
            rect.Y = rect.Y + (int)pos.Y;
            return rect;
        }

        public static Rectangle OffsetExt(this Rectangle rect, Vector2 pos)
        {
            rect.X = rect.X + (int)pos.X; //offest no flipping
            rect.Y = rect.Y + (int)pos.Y;
            return rect;
        }

        /// <summary>
        /// Mirrors for facing first, then moves by the actor's Position, turning a box relative to
        /// the actor into world space.
        /// </summary>
        public static Rectangle OffsetExt(this Rectangle rect, Paris.Engine.Actor2d actor)
        {
            if (!actor.IsFacingRight)
            {
                rect.X = -(rect.Width + rect.X);
            }
            return OffsetExt(rect, actor.Position);
        }

        public static Rectangle CenterOn(this Rectangle rect, Vector3 pos)
        {
            // Halves in float, then truncates toward zero: width 5 centred on X 10 gives X 7 (from
            // 7.5).
            rect.X = (int)(pos.X - rect.Width / 2f);
            rect.Y = (int)(pos.Y - rect.Height / 2f);
            return rect;
        }

        public static Rectangle CenterOn(this Rectangle rect, Vector2 pos)
        {
            rect.X = (int)(pos.X - rect.Width / 2f);
            rect.Y = (int)(pos.Y - rect.Height / 2f);
            return rect;
        }

        public static Rectangle CenterOn(this Rectangle rect, Point pos)
        {
            rect.X = (int)(pos.X - rect.Width / 2f);
            rect.Y = (int)(pos.Y - rect.Height / 2f);
            return rect;
        }

        /// <summary>
        /// Top left corner of the rectangle.
        /// </summary>
        public static Vector2 Origin2D(Rectangle rect)
        {
            return new Vector2(rect.X, rect.Y);
        }

        public static Vector2 Size(Rectangle rect)
        {
            return new Vector2(rect.Width, rect.Height);
        }

        /// <summary>
        /// The rectangle rotated a quarter turn around the origin (0, 0): a point (x, y) goes to
        /// (-y, x), so (0, 0, 10, 4) gives (-4, 0, 4, 10).
        /// </summary>
        public static Rectangle Rotate90D(Rectangle rect)
        {
            return new Rectangle(-(rect.Y + rect.Height), rect.X, rect.Height, rect.Width);
        }

        /// <summary>
        /// The smallest rectangle holding both the rectangle and the point (x, y).
        /// </summary>
        public static Rectangle Union(this Rectangle rect, float x, float y)
        {
            // The point is truncated to int before comparing: (0,0,10,10) with (15,3) gives
            // (0,0,15,10), which leaves the point on the new Right edge, outside by Contains.
            int left = Math.Min(rect.Left, (int)x);
            int top = Math.Min(rect.Top, (int)y);
            int right = Math.Max(rect.Right, (int)x);
            int bottom = Math.Max(rect.Bottom, (int)y);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        public static int Surface(this Rectangle rect)
        {
            // Width times height; a rectangle with a negative size gives a negative or misleading
            // area.
            return rect.Width * rect.Height;
        }

        #endregion
    }
}
