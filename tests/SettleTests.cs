/*
 * Checks the settle output and the behaviour of BelievableNumber. It nothing is computed until the
 * window fills, the oldest reading is dropped after that, believability compares the coefficient
 * of variation against the limit, and Clear keeps the last statistics. It also checks Statistics'
 * variance and deviation for Queue, float[] and double[] input, including NaN for empty input or a
 * single bias-corrected sample.
 */
using System;
using System.Collections;
using Mimerel.Statics;
using Xunit;

namespace Mimerel.Tests
{
    public class SettleTests
    {
        [Fact]
        public void SettlePrintsOneLineEachFullWindow()
        {
            // Five readings with a window of 3 give three full windows, so three lines plus the
            // trailing empty string make four. The third window is 9.9, 10 and 30, whose mean is
            // 49.9/3 = 16.633333, and its spread is far beyond the limit of 5.
            string[] lines = S19Tests.Run("10\n10.1\n9.9\n10\n30\n", "settle", "3", "5").Split(Environment.NewLine);
            Assert.Equal(4, lines.Length);
            Assert.StartsWith("Value=10 NormalizedValue=10 MinValue=9.9 MaxValue=10.1 ", lines[0]);
            Assert.EndsWith(" Believable", lines[0]);
            Assert.StartsWith("Value=16.633333 ", lines[2]);
            Assert.EndsWith(" Not believable", lines[2]);
        }

        [Fact]
        public void NothingIsComputedBeforeTheWindowFills()
        {
            // With two of three readings, Value is still NaN and MaxValue is still its
            // float.MinValue starting point.
            BelievableNumber number = new BelievableNumber(3, 100);
            number.Add(1);
            number.Add(2);
            Assert.True(float.IsNaN(number.Value));
            Assert.Equal(float.MinValue, number.MaxValue);
            Assert.False(number.IsNumberReady);
        }

        [Fact]
        public void TheOldestReadingIsDroppedOnceFull()
        {
            // After 1, 2 and 9 with a window of 2, only 2 and 9 remain, which gives a mean of 5.5
            // and a minimum of 2.
            BelievableNumber number = new BelievableNumber(2, 100);
            number.Add(1);
            number.Add(2);
            number.Add(9);
            Assert.Equal(2, number.NumbersCount);
            Assert.Equal(5.5f, number.Value);
            Assert.Equal(2f, number.MinValue);
        }

        [Fact]
        public void AMeanOfZeroIsNeverBelievable()
        {
            // A mean of 0 makes the coefficient 0/0 = NaN, and NaN fails the check even against
            // float.MaxValue.
            BelievableNumber number = new BelievableNumber(2, float.MaxValue);
            number.Add(0);
            number.Add(0);
            Assert.True(float.IsNaN(number.CoefficientOfVariance));
            Assert.False(number.IsNumberReady);
        }

        [Fact]
        public void ANegativeMeanIsJudgedByItsSize()
        {
            // The mean is -20 and the bias-corrected deviation is sqrt((100+0+100)/2) = 10, so the
            // coefficient is 10/|-20| × 100 = 50. That is above the limit of 5.
            BelievableNumber number = new BelievableNumber(3, 5);
            number.Add(-10);
            number.Add(-20);
            number.Add(-30);
            Assert.Equal(50f, number.CoefficientOfVariance);
            Assert.False(number.IsNumberReady);
        }

        [Fact]
        public void ClearDropsTheReadingsButKeepsTheLastStatistics()
        {
            BelievableNumber number = new BelievableNumber(2, 5);
            number.Add(10);
            number.Add(10);
            number.Clear();
            Assert.Equal(0, number.NumbersCount);
            Assert.Equal(10f, number.Value);
            Assert.True(number.IsNumberReady);
        }

        [Fact]
        public void EmptyInputGivesNaN()
        {
            Assert.True(float.IsNaN(Statistics.StandartDeviation(new Queue(), true)));
            Assert.True(float.IsNaN(Statistics.StandartDeviation(new float[0], true)));
            Assert.True(double.IsNaN(Statistics.StandartDeviation(new double[0], true)));
        }

        [Fact]
        public void OneBiasCorrectedSampleGivesNaN()
        {
            Queue one = new Queue();
            one.Enqueue(2f);
            // With bias correction the divisor is n-1 = 0, so a single sample gives NaN in all
            // three overloads.
            Assert.True(float.IsNaN(Statistics.Variance(one, true)));
            Assert.True(float.IsNaN(Statistics.Variance(new float[] { 2 }, true)));
            Assert.True(double.IsNaN(Statistics.Variance(new double[] { 2 }, true)));
        }

        [Fact]
        public void VarianceAndDeviationOfKnownSamples()
        {
            // For 2 and 4 the mean is 3 and the squared deviations sum to 2. Dividing by n-1 = 1
            // gives 2, dividing by n = 2 gives 1, and the deviations are sqrt(2) and 1.
            Queue two = new Queue();
            two.Enqueue(2f);
            two.Enqueue(4f);
            Assert.Equal(2f, Statistics.Variance(two, true));
            Assert.Equal(1f, Statistics.Variance(two, false));
            Assert.Equal((float)Math.Sqrt(2), Statistics.StandartDeviation(two, true));
            Assert.Equal(2f, Statistics.Variance(new float[] { 2, 4 }, true));
            Assert.Equal(1f, Statistics.StandartDeviation(new float[] { 2, 4 }, false));
            Assert.Equal(2.0, Statistics.Variance(new double[] { 2, 4 }, true));
            Assert.Equal(1.0, Statistics.StandartDeviation(new double[] { 2, 4 }, false));
        }
    }
}
