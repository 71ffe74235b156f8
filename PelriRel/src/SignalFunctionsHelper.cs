/*
 * Scales spectrum points by frequency to integrate or differentiate a spectrum, and differences
 * waveform samples, all in place on YValues[0]. Point i of a spectrum stands for frequency i times
 * the interval. Point 0 (DC) is left as is when integrating and zeroed when differentiating.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using PelriRel;

namespace PelriRel
{
    class SignalFunctionsHelper
    {
        public static void IntegrateFFT(DataPointCollection aInput, double aInterval, double aScale)
        {
            if (aInput.Count > 0)
            {

                double Div = 0;
                for (int i = 1; i < aInput.Count; i++)
                {
                    // Each point is multiplied by aScale/(2π f); for example, interval 1 Hz, point
                    // 10 and scale 1000 turn 1 into about 15.9.
                    Div = (1 / aScale) * (2 * Math.PI) * i * aInterval;
                    aInput[i].YValues[0] /= Div;
                }
            }
        }

        public static void DifferentiateFFT(DataPointCollection AInput, double AInterval, double AScale)
        {
            int count = AInput.Count;
            if (count > 0)
            {
                for (int i = 1; i < count; i++)
                {
                    AInput[i].YValues[0] = (AInput[i].YValues[0] * ((2 * Math.PI) * (AInterval * i))) / AScale;
                }
                AInput[0].YValues[0] = 0;
            }
        }

        /// <summary>
        /// Running difference of input over the interval; lagValue holds the previous scaled input.
        /// </summary>
        public static void Differentiate(DataPointCollection AInput, double AInterval, double AScale)
        {
            int count = AInput.Count;
            double lagValue = 0;
            double U = 0;
            for (int i = 0; i < count; i++)
            {
                U = AInput[i].YValues[0] / AInterval;
                AInput[i].YValues[0] = (U - lagValue) / AScale;
                lagValue = U;
            }
        }
    }
}
