/*
 * Keeps a sliding window of the latest float samples. Each time the window is full, it recomputes
 * the window's mean, minimum, maximum, sample standard deviation and coefficient of variation
 * through Statistics. The coefficient, in percent, is compared with the threshold passed to the
 * constructor, and IsNumberReady tells whether the latest full window was steady enough. Until a
 * window fills, the statistic getters keep their starting values.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Mimerel.Statics
{
    public class BelievableNumber : IDisposable
    {
        private Queue numbers = null;
        private float average = float.NaN;
        private float standartDeviation = float.NaN;
        private float max = float.MinValue;
        private float min = float.MinValue;
        private float coefficientOfVariance = float.NaN;

        /// <summary>
        /// Threshold in percent; a full window counts as ready when its coefficient of variation is
        /// at or below this value.
        /// </summary>
        private float _beliavableDeviation = float.NaN;
        public float StandartDeviation
        {
            get
            {
                return this.standartDeviation;
            }
        }

        /// <summary>
        /// Midpoint of the latest window's range; for a max of 12 and a min of 8 it gives 10.
        /// </summary>
        public float NormalizedValue
        {
            get
            {
                return (max + min) / 2;
            }
        }

        public float MaxValue
        {
            get
            {
                return max;
            }
        }

        public float MinValue
        {
            get
            {
                return min;
            }
        }

        public float CoefficientOfVariance
        {
            get
            {
                return this.coefficientOfVariance;
            }
        }

        public int NumbersCount
        {
            get
            {
                return numbers.Count;
            }
        }
        /// <summary>
        /// Only the samples are removed; the statistics and the ready flag keep their last values
        /// until a new window fills.
        /// </summary>
        public void Clear()
        {
            this.numbers.Clear();
        }
        private int samplecount;
        public void Add(float number)
        {
            // Removing before adding keeps the window at sampleCount values; with a sampleCount of
            // 0 this dequeues from an empty queue and throws.
            if (numbers.Count == samplecount)
                numbers.Dequeue();
            numbers.Enqueue(number); //add
            // Example with sampleCount 3 and samples 1, 2, 3: the mean is 2, the standard
            // deviation with n - 1 is 1 and the coefficient is 50, so a threshold of 50 or more
            // marks the number ready.
            if (numbers.Count == samplecount)
            {
                Statistics.AverageResult ar = Statistics.Average(numbers);
                this.average = ar.Value;
                this.max = ar.Max;
                this.min = ar.Min;
                // With sampleCount 1 the n - 1 divisor is zero, so the deviation is NaN and the
                // window never becomes ready.
                this.standartDeviation = Statistics.StandartDeviation(numbers, this.average, true);
                // The value is a percentage of the mean's size, so a negative mean still gives a
                // positive value. Example: deviation 0.5 with mean 10 or -10 gives 5. A mean of 0
                // produces infinity or NaN, and neither passes the check below.
                this.coefficientOfVariance =
                                 (this.standartDeviation / Math.Abs(this.average)) * 100;

                if (this.coefficientOfVariance <= _beliavableDeviation)
                    isNumberReady = true;
                else
                    isNumberReady = false;
            }
        }

        public float Value
        {
            get
            {
                return this.average;
            }
        }

        private bool isNumberReady = false;
        public bool IsNumberReady
        {
            get
            {
                return isNumberReady;
            }
        }
        ///<seealso cref="www.dataforum.info/showthread.php?t=2176"/>
        public BelievableNumber(int sampleCount, float beliavableDeviation)
        {
            this.numbers = new Queue(sampleCount);
            this._beliavableDeviation = beliavableDeviation;
            this.samplecount = sampleCount;
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }

}
