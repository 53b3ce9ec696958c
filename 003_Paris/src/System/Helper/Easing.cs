using System;

namespace Paris.System.Helper
{
    /// <summary>
    /// Easing curves: a linear step from 0 to 1 is bent by the EasingType, ease-in over the first
    /// half and ease-out over the second, and placed between a start and an end value.
    /// </summary>
    public static class Easing
    {
        /// <summary>
        /// The value between i_from (step 0) and i_to (step 1), easing in with the first type and
        /// out with the second.
        /// </summary>
        public static float EaseInOut(double i_from, double i_to, double i_linearStep, EasingType i_easeInType, EasingType i_easeOutType)
        {
            return (float)(i_from + (i_to - i_from) * EaseInOut(i_linearStep, i_easeInType, i_easeOutType));
        }

        /// <summary>
        /// The value between i_from and i_to, easing in (slow start) along the whole step.
        /// </summary>
        public static float EaseIn(double i_from, double i_to, double i_linearStep, EasingType i_type)
        {
            return (float)(i_from + (i_to - i_from) * EaseIn(i_linearStep, i_type));
        }

        /// <summary>
        /// The value between i_from and i_to, easing out (slow end) along the whole step.
        /// </summary>
        public static float EaseOut(double i_from, double i_to, double i_linearStep, EasingType i_type)
        {
            return (float)(i_from + (i_to - i_from) * EaseOut(i_linearStep, i_type));
        }

        public static float EaseIn(double i_linearStep, EasingType i_type)
        {
            switch (i_type)
            {
                case EasingType.Step:
                    return i_linearStep < 0.5 ? 0 : 1;
                case EasingType.Linear:
                    return (float)i_linearStep;
                case EasingType.Sine:
                    return (float)(Math.Sin(i_linearStep * Math.PI / 2 - Math.PI / 2) + 1);
                case EasingType.Quadratic:
                    return (float)Math.Pow(i_linearStep, 2);
                case EasingType.Cubic:
                    return (float)Math.Pow(i_linearStep, 3);
                case EasingType.Quartic:
                    return (float)Math.Pow(i_linearStep, 4);
                case EasingType.Quintic:
                    return (float)Math.Pow(i_linearStep, 5);
                case EasingType.Back:
                    return (float)(i_linearStep * i_linearStep * ((BACK_OVERSHOOT + 1) * i_linearStep - BACK_OVERSHOOT));
            }
            return (float)i_linearStep;
        }

        /// <summary>
        /// The ease-in curve mirrored: EaseOut(s) = 1 - EaseIn(1 - s).
        /// </summary>
        public static float EaseOut(double i_linearStep, EasingType i_type)
        {
            return 1.0f - EaseIn(1.0 - i_linearStep, i_type);
        }

        /// <summary>
        /// How far Back goes past its ends (the usual 1.70158, about 10 percent).
        /// </summary>
        private const double BACK_OVERSHOOT = 1.70158;

        public static float EaseInOut(double i_linearStep, EasingType i_easeInType, EasingType i_easeOutType)
        {
            return i_linearStep < 0.5 ? EaseInOut(i_linearStep, i_easeInType) : EaseInOut(i_linearStep, i_easeOutType);
        }

        public static float EaseInOut(double i_linearStep, EasingType i_type)
        {
            switch (i_type)
            {
                case EasingType.Step:
                    return i_linearStep < 0.5 ? 0 : 1;
                case EasingType.Linear:
                    return (float)i_linearStep;
                case EasingType.Sine:
                    return (float)((Math.Sin(i_linearStep * Math.PI - Math.PI / 2) + 1) / 2);
                case EasingType.Quadratic:
                    return PowerEaseInOut(i_linearStep, 2);
                case EasingType.Cubic:
                    return PowerEaseInOut(i_linearStep, 3);
                case EasingType.Quartic:
                    return PowerEaseInOut(i_linearStep, 4);
                case EasingType.Quintic:
                    return PowerEaseInOut(i_linearStep, 5);
                case EasingType.Back:
                    return i_linearStep < 0.5 ? EaseIn(i_linearStep * 2, EasingType.Back) / 2 : 0.5f + EaseOut(i_linearStep * 2 - 1, EasingType.Back) / 2;
            }
            return (float)i_linearStep;
        }

        /// <summary>
        /// s^p/2 over the first half, mirrored over the second: 0.25 with power 2 gives 0.125.
        /// </summary>
        private static float PowerEaseInOut(double i_step, int i_power)
        {
            i_step *= 2;
            if (i_step < 1)
            {
                return (float)(Math.Pow(i_step, i_power) / 2);
            }

            int sign = (i_power % 2 == 0) ? -1 : 1;
            return (float)(sign / 2.0 * (Math.Pow(i_step - 2, i_power) + sign * 2));
        }
    }
}
