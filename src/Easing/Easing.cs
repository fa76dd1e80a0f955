/*
 * Maps an elapsed time to a value between begin and begin + change. calcEasing scales t to a
 * fraction clamped to 0..1, asks Curve for the shape's value at that fraction and scales it by
 * change. The shapes are polynomial In/Out/InOut of powers 2 to 5, sine, exponential, circular and
 * bounce. Any other TYPE is linear.
 */
using System;

namespace Easing
{
    public class Easing
    {
        //経過時間 t における値を返す (begin から begin + change まで)
        public double calcEasing(double t, double duration, float change, int begin, TYPE type)
        {
            //時間が 0 なら即座に終点
            if (duration <= 0)
            {
                return begin + change;
            }
            // For example, with t = 0.5, duration = 1, change = 10, begin = 0 and IN_QUAD, x =
            // 0.5, the curve gives 0.25 and the result is 2.5. A t past the duration clamps to 1
            // and yields begin + change.
            double x = t / duration;
            if (x < 0) x = 0;
            if (x > 1) x = 1;
            return begin + change * Curve(x, type);
        }

        //0 から 1 の割合に対するカーブの値
        private double Curve(double x, TYPE type)
        {
            switch (type)
            {
                case TYPE.IN_QUAD: return In(x, 2);
                case TYPE.OUT_QUAD: return Out(x, 2);
                case TYPE.IN_OUT_QUAD: return InOut(x, 2);

                case TYPE.IN_CUBIC: return In(x, 3);
                case TYPE.OUT_CUBIC: return Out(x, 3);
                case TYPE.IN_OUT_CUBIC: return InOut(x, 3);

                case TYPE.IN_QUART: return In(x, 4);
                case TYPE.OUT_QUART: return Out(x, 4);
                case TYPE.IN_OUT_QUART: return InOut(x, 4);

                case TYPE.IN_QUINT: return In(x, 5);
                case TYPE.OUT_QUINT: return Out(x, 5);
                case TYPE.IN_OUT_QUINT: return InOut(x, 5);

                case TYPE.IN_SINE: return 1 - Math.Cos(x * Math.PI / 2);
                case TYPE.OUT_SINE: return Math.Sin(x * Math.PI / 2);
                case TYPE.IN_OUT_SINE: return -(Math.Cos(Math.PI * x) - 1) / 2;

                // 2^(10(x-1)) is about 0.001 at x = 0, not 0, so the ends are set exactly here.
                case TYPE.IN_EXP: return x == 0 ? 0 : Math.Pow(2, 10 * (x - 1));
                case TYPE.OUT_EXP: return x == 1 ? 1 : 1 - Math.Pow(2, -10 * x);
                case TYPE.IN_OUT_EXP:
                    if (x == 0 || x == 1) return x;
                    return x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2;

                case TYPE.IN_CIRC: return 1 - Math.Sqrt(1 - x * x);
                case TYPE.OUT_CIRC: return Math.Sqrt(1 - (x - 1) * (x - 1));
                case TYPE.IN_OUT_CIRC:
                    return x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - (2 - 2 * x) * (2 - 2 * x)) + 1) / 2;

                // In-bounce is out-bounce mirrored in both time and value.
                case TYPE.IN_BOUNCE: return 1 - OutBounce(1 - x);
                case TYPE.OUT_BOUNCE: return OutBounce(x);
                case TYPE.IN_OUT_BOUNCE:
                    return x < 0.5 ? (1 - OutBounce(1 - 2 * x)) / 2 : (1 + OutBounce(2 * x - 1)) / 2;

                default: return x;
            }
        }

        private double In(double x, int n)
        {
            return Math.Pow(x, n);
        }

        private double Out(double x, int n)
        {
            return 1 - Math.Pow(1 - x, n);
        }

        private double InOut(double x, int n)
        {
            // The two halves meet at x = 0.5. For n = 2, 2 * 0.25 = 0.5 and 1 - 1^2 / 2 = 0.5.
            return x < 0.5 ? Math.Pow(2, n - 1) * Math.Pow(x, n) : 1 - Math.Pow(2 - 2 * x, n) / 2;
        }

        private double OutBounce(double x)
        {
            // Four parabolic arcs with the same coefficient. The last one ends at exactly 1: at x
            // = 1, 7.5625 * (0.125/2.75)^2 = 0.015625, plus 0.984375.
            if (x < 1 / 2.75) return 7.5625 * x * x;
            if (x < 2 / 2.75) { x -= 1.5 / 2.75; return 7.5625 * x * x + 0.75; }
            if (x < 2.5 / 2.75) { x -= 2.25 / 2.75; return 7.5625 * x * x + 0.9375; }
            x -= 2.625 / 2.75;
            return 7.5625 * x * x + 0.984375;
        }
    }
}
