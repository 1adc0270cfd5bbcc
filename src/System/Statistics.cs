/*
 * Computes mean, variance and standard deviation over three kinds of input: a Queue of boxed
 * floats, a float array and a double array. Standard deviation is the square root of Variance, and
 * Variance takes its mean from Average unless the Queue caller passes one in. An empty input gives
 * NaN (for the Queue Average, as the Value of its result), and biasCorrected picks n - 1 instead
 * of n as the divisor. The Queue form of Average also finds the minimum and maximum in the same
 * pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace System
{
    public sealed class Statistics
    {
        #region STD. DEVIATION
        /// <param name="biasCorrected">If true, samples - 1 is used, otherwise samples is used</param>
        public static float StandartDeviation(Queue list, float average, bool biasCorrected)
        {
            // Empty input gives NaN; otherwise the result is the root of the variance, which stays
            // NaN if the variance is NaN.
            if (list.Count > 0)
            {
                // The average is taken as given and is not recomputed from the list.
                return Convert.ToSingle(Math.Sqrt(Variance(list, average, biasCorrected)));
            }
            else
                return float.NaN;
        }

        /// <param name="biasCorrected">If true, samples - 1 is used, otherwise samples is used</param>
        public static float StandartDeviation(Queue list, bool biasCorrected)
        {
            if (list.Count > 0)
            {
                return Convert.ToSingle(Math.Sqrt(Variance(list, biasCorrected)));
            }
            else
                return float.NaN;
        }

        /// <param name="biasCorrected">If true, samples - 1 is used, otherwise samples is used</param>
        public static float Variance(Queue list, float average, bool biasCorrected)
        {
            if (list.Count > 0)
            {
                float fVariance = 0f;

                float fTemp;
                // Each element is unboxed as a float; a Queue holding boxed doubles or ints throws
                // InvalidCastException here.
                foreach (float num in list)
                {
                    fTemp = num - average;
                    fVariance += fTemp * fTemp;
                }

                // Example: the values 2, 4, 4, 4, 5, 5, 7, 9 with mean 5 have squared deviations
                // summing to 32, which gives 4 with n and about 4.571 with n - 1. A single element
                // with n - 1 gives 0 / 0, which is NaN.
                return fVariance / (biasCorrected ? (list.Count - 1) : (list.Count));
            }
            else
                return float.NaN;
        }

        /// <summary>
        /// Walks the list twice: once for the mean and once for the squared deviations.
        /// </summary>
        public static float Variance(Queue list, bool biasCorrected)
        {
            return Variance(list, Average(list).Value, biasCorrected);
        }
        #endregion

        #region AVERAGE
        /// <summary>
        /// Carries the mean together with the extremes, so one pass over the Queue serves
        /// BelievableNumber's Add.
        /// </summary>
        public struct AverageResult
        {
            private float value;
            private float max;
            private float min;
            public AverageResult(float value, float max, float min)
            {
                this.value = value;
                this.max = max;
                this.min = min;
            }

            public float Value
            {
                get
                {
                    return this.value;
                }
            }
            public float Max
            {
                get
                {
                    return this.max;
                }
            }
            public float Min
            {
                get
                {
                    return this.min;
                }
            }
        }
        /// <summary>
        /// Example: the values 4, -2, 7 give a total of 9, a mean of 3, a max of 7 and a min of -2.
        /// An empty Queue gives NaN with 0 for both extremes.
        /// </summary>
        public static AverageResult Average(Queue list)
        {
            if (list.Count > 0)
            {
                float fTotal = 0f;
                // Starting from opposite ends of the float range lets the first element set both
                // extremes.
                float max = float.MinValue;
                float min = float.MaxValue;
                foreach (float num in list)
                {
                    if (num > max)
                        max = num;
                    if (num < min)
                        min = num;
                    fTotal += num;
                }

                return
                    new AverageResult(
                        fTotal / list.Count,
                        max,
                        min
                    );
            }
            else
                return
                    new AverageResult(
                        float.NaN,
                        0f,
                        0f
                    );
        }
        #endregion




        #region Float
        /// <summary>
        /// Float array counterpart of the Queue methods; here the mean is always computed and never
        /// passed in.
        /// </summary>
        public static float StandartDeviation(float[] list, bool biasCorrected)
        {
            if (list.Length > 0)
            {
                return Convert.ToSingle(Math.Sqrt(Variance(list, biasCorrected)));
            }
            else
                return float.NaN;
        }
        public static float Variance(float[] list, bool biasCorrected)
        {
            if (list.Length > 0)
            {
                float fAve = Average(list);
                float fVariance = 0f;

                float fTemp;
                for (int i = 0; i < list.Length; i++)
                {
                    fTemp = list[i] - fAve;
                    fVariance += fTemp * fTemp;
                }

                // Uses the same divisor rule as the Queue version, so a single element with
                // biasCorrected gives NaN.
                return fVariance / (biasCorrected ? (list.Length - 1) : (list.Length));
            }
            else
                return float.NaN;
        }
        public static float Average(float[] list)
        {
            if (list.Length > 0)
            {
                float fTotal = 0f;
                for (int i = 0; i < list.Length; i++)
                {
                    fTotal += list[i];
                }

                return fTotal / list.Length;
            }
            else
                return float.NaN;
        }
        #endregion

        #region DOUBLE MANIPULATIONS
        /// <summary>
        /// Double array counterpart that keeps the whole computation in double precision.
        /// </summary>
        public static double StandartDeviation(double[] list, bool biasCorrected)
        {
            if (list.Length > 0)
            {
                return Math.Sqrt(Variance(list, biasCorrected));
            }
            else
                return double.NaN;
        }

        public static double Variance(double[] list, bool biasCorrected)
        {
            if (list.Length > 0)
            {
                double fAve = Average(list);
                double fVariance = 0f;

                double fTemp;
                for (int i = 0; i < list.Length; i++)
                {
                    fTemp = list[i] - fAve;
                    fVariance += fTemp * fTemp;
                }

                return fVariance / (biasCorrected ? (list.Length - 1) : (list.Length));
            }
            else
                return double.NaN;
        }

        public static double Average(double[] list)
        {
            if (list.Length > 0)
            {
                double fTotal = 0f;
                for (int i = 0; i < list.Length; i++)
                {
                    fTotal += list[i];
                }

                return fTotal / list.Length;
            }
            else
                return double.NaN;
        }
        #endregion
    }
}
