/*
 * Turns real chart samples into an interleaved real/imaginary spectrum, filters it, integrates it
 * and transforms it back. Integrate drives the chain: FFT windows the samples into a complex
 * array, ComplexHPF zeroes the low bins, ComplexIntegrate divides by powers of jω, and ComplexIFFT
 * with ScaleArray undoes the unnormalized transform. The real parts are then written back into the
 * points. The middle stages modify the array in place and return it, so the calls nest.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace PelriRel
{
    class SignalExtras
    {
        public enum WindowEnum { Hanning, FlatTop, Rectangular };

        /// <summary>
        /// Only time waveforms are processed; any other type returns with the signal unchanged.
        /// Count - 1 points go through the transform, so that count must be a power of two for the
        /// butterfly stages to give a true DFT.
        /// </summary>
        public static void Integrate(SignalData aSignal, double aHPCutoffHertz, int aNumIntegrations, double aScale)
        {
            if (aSignal.SignalType == SignalData.SignalTypes.TimeWaveform)
            {
                int length = aSignal.Data.Count - 1;
                // Bin spacing and rounded cutoff bin: SampleRate 1024 with 1025 points gives 1 Hz
                // per bin, so a 10 Hz cutoff becomes bin 10, and 10.4 Hz also rounds to 10.
                double hz_per_bin = aSignal.SampleRate / length;
                int k_hp = (int)(aHPCutoffHertz / hz_per_bin + 0.5);
                // Dividing by length undoes the unnormalized inverse transform, and aScale then
                // converts the units.
                double[] lResult = ComplexTimeDomainToRealTimeDomain(
                    ScaleArray(
                    ComplexIFFT(
                    ComplexIntegrate(
                    ComplexHPF(
                    SignalExtras.FFT(aSignal.Data, 0, length, SignalExtras.WindowEnum.Rectangular), k_hp), hz_per_bin, aNumIntegrations)),
                    (aScale / length)));
                // Writes back Count values; the result holds Count - 1, so the final point repeats
                // the last one.
                for (int i = 0, count = aSignal.Data.Count; i < count; i++)
                {
                    aSignal.Data[i].YValues[0] = lResult[Math.Min(i, length - 1)];
                }

                // The domain tag moves one step per integration pass. Any other pairing, such as
                // three passes or a None domain, keeps the old tag.
                if (aSignal.DomainType == SignalData.SignalDomainTypes.Acceleration)
                {
                    if (aNumIntegrations == 1)
                    {
                        aSignal.DomainType = SignalData.SignalDomainTypes.Velocity;
                    }
                    else if (aNumIntegrations == 2)
                    {
                        aSignal.DomainType = SignalData.SignalDomainTypes.Displacement;
                    }
                }
                else if (aSignal.DomainType == SignalData.SignalDomainTypes.Velocity && aNumIntegrations == 1)
                {
                    aSignal.DomainType = SignalData.SignalDomainTypes.Displacement;
                }
            }
        }

        /// <summary>
        /// Multiplies in place and returns the same array so it can wrap other calls.
        /// </summary>
        public static double[] ScaleArray(double[] aArray, double aScale)
        {
            for (int i = 0; i < aArray.Length; i++)
            {
                aArray[i] = aArray[i] * aScale;
            }
            return aArray;
        }

        /// <summary>
        /// Zeroes DC and bins 1 to aHPCutoffBin - 1, together with their mirrors at complex index N
        /// - i, where N is the complex point count. For example, cutoff 3 with N 8 clears bins 0,
        /// 1, 2, 6 and 7.
        /// </summary>
        public static double[] ComplexHPF(double[] aComplexSpectrum, int aHPCutoffBin)
        {
            aComplexSpectrum[0] = 0;
            aComplexSpectrum[1] = 0;
            for (int i = 1; i < aHPCutoffBin; i++)
            {
                aComplexSpectrum[i * 2] = 0;
                aComplexSpectrum[i * 2 + 1] = 0;
                aComplexSpectrum[aComplexSpectrum.Length - (i * 2)] = 0;
                aComplexSpectrum[aComplexSpectrum.Length - (i * 2) + 1] = 0;
            }
            return aComplexSpectrum;
        }

        public static double[] ComplexIntegrate(double[] aComplexSpectrum, double aHertzPerBin, int aNumIntegrations)
        {
            // Integrate
            // In TimeDomain = Integrate in Frequency Domain with Complex instead of real
            //
            // Differentiate
            //
            // Real and Imaginary swap in frequency domain
            // Multiply by -1 and Real and Imaginary swap in frequency domain to integrate again

            double lDiv = 0;
            double lNumInt = 0;
            double x = 0;
            double y = 0;

            // DC is cleared because it cannot be divided by ω = 0.
            aComplexSpectrum[0] = 0;
            aComplexSpectrum[1] = 0;

            // i runs from bin 1 up to the Nyquist bin N/2, and lDiv is ω raised to
            // aNumIntegrations. For example, two passes at 5 Hz give (2π·5)² ≈ 987.
            for (int i = 1; i <= aComplexSpectrum.Length / 4; i++)
            {
                lDiv = lNumInt = (i * aHertzPerBin) * (2 * Math.PI);
                for (int j = 1; j < aNumIntegrations; j++)
                {
                    lDiv *= lNumInt;
                }

                x = aComplexSpectrum[(i * 2) + 0] / lDiv;
                y = aComplexSpectrum[(i * 2) + 1] / lDiv;

                // One pass is division by jω, i.e. (x, y) to (-y, x) after scaling, and (y, -x) for
                // the mirrored negative frequency; two passes is division by -ω², i.e. negation.
                // Other counts only scale.
                switch (aNumIntegrations)
                {
                    case 1:
                        aComplexSpectrum[(i * 2) + 0] = -y;
                        aComplexSpectrum[(i * 2) + 1] = x;
                        break;
                    case 2:
                        aComplexSpectrum[(i * 2) + 0] = -x;
                        aComplexSpectrum[(i * 2) + 1] = -y;
                        break;
                }

                // The Nyquist bin is its own mirror, so only bins below it have a separate
                // negative-frequency partner to update.
                if (i < aComplexSpectrum.Length / 4)
                {
                    x = aComplexSpectrum[(aComplexSpectrum.Length - (i * 2)) + 0] / lDiv;
                    y = aComplexSpectrum[(aComplexSpectrum.Length - (i * 2)) + 1] / lDiv;

                    switch (aNumIntegrations)
                    {
                        case 1:
                            aComplexSpectrum[(aComplexSpectrum.Length - (i * 2)) + 0] = y;
                            aComplexSpectrum[(aComplexSpectrum.Length - (i * 2)) + 1] = -x;
                            break;
                        case 2:
                            aComplexSpectrum[(aComplexSpectrum.Length - (i * 2)) + 0] = -x;
                            aComplexSpectrum[(aComplexSpectrum.Length - (i * 2)) + 1] = -y;
                            break;
                    }
                }
            }
            return aComplexSpectrum;
        }


        /// <summary>
        /// Takes the real parts; after inverse transforms of symmetric spectra the imaginary part
        /// should be near zero.
        /// </summary>
        public static double[] ComplexTimeDomainToRealTimeDomain(double[] aComplexTimeDomain)
        {
            double[] lResult = new double[aComplexTimeDomain.Length / 2];
            for (int i = 0; i < lResult.Length; i++)
            {
                lResult[i] = aComplexTimeDomain[(i * 2) + 0];
            }
            return lResult;
        }

        /// <summary>
        /// Runs the inverse direction through the same core. The result is not divided by the point
        /// count, so callers scale by 1/N.
        /// </summary>
        public static double[] ComplexIFFT(double[] aVector)
        {
            return ComplexFFTCore(aVector, -1);
        }
        
        /// <summary>
        /// Windows aLength samples starting at aOffset and returns their spectrum as 2·aLength
        /// interleaved values.
        /// </summary>
        public static double[] FFT(DataPointCollection aData, int aOffset, int aLength, WindowEnum aWindow)
        {
            return ComplexFFT(WindowedRealDataToComplexArray(aData, aOffset, aLength, aWindow));
        }

        public static double[] ComplexFFT(double[] aVector)
        {
            return ComplexFFTCore(aVector, 1);
        }

        /// <summary>
        /// Radix-2 in-place transform on interleaved real/imaginary pairs: a bit-reversal reorder,
        /// then butterfly stages that double the span on each pass. aSign picks the exponent sign
        /// (1 for ComplexFFT, -1 for ComplexIFFT) and no scaling is applied. A trailing odd element
        /// is ignored.
        /// </summary>
        public static double[] ComplexFFTCore(double[] aVector, int aSign)
        {
            int lVectorLength = (aVector.Length / 2) * 2;
            int lStep;
            int lMax;
            int lTargetIndex = 0;
            int lMMax;
            int i = 0;
            // lTargetIndex tracks the bit-reversed position of i in doubles. Only the first half
            // is walked, and each swap there is repeated mirrored from the end, because reversing
            // N-1-k gives N-1 minus the reversal of k.
            for (i = 0; i < lVectorLength / 2; i += 2)
            {
                if (lTargetIndex > i)
                {
                    Swap(aVector, lTargetIndex, i);
                    Swap(aVector, lTargetIndex + 1, i + 1);
                    if (lTargetIndex / 2 < lVectorLength / 4)
                    {
                        Swap(aVector, lVectorLength - (i + 2), lVectorLength - (lTargetIndex + 2));
                        Swap(aVector, (lVectorLength - (i + 2)) + 1, (lVectorLength - (lTargetIndex + 2)) + 1);
                    }
                }
                // Adds one to lTargetIndex in reversed bit order: set top bits are cleared until a
                // clear one is found, which is then set.
                lMMax = lVectorLength / 2;
                while ((lMMax >= 2) && (lTargetIndex >= lMMax))
                {
                    lTargetIndex -= lMMax;
                    lMMax = lMMax / 2;
                }
                lTargetIndex += lMMax;
            }

            // lMax is the current butterfly span in doubles. The twiddle is advanced by w +=
            // w·(cos θ - 1 + i sin θ), with cos θ - 1 written as -2sin²(θ/2) to limit rounding.
            for (lMax = 2; lVectorLength > lMax; lMax = lStep)
            {
                lStep = lMax * 2;
                double lTemp, lFactorReal, lFactorImaginary, lTheta, lSineReal, lSineImaginary;
                lTheta = aSign * ((2 * Math.PI) / lMax);
                lTemp = Math.Sin(0.5 * lTheta);
                lFactorReal = -2.0 * lTemp * lTemp;
                lFactorImaginary = Math.Sin(lTheta);
                lSineReal = 1;
                lSineImaginary = 0;

                for (int j = 1; j < lMax; j += 2)
                {
                    for (i = j; i <= lVectorLength; i += lStep)
                    {
                        lMMax = i + lMax;
                        double tpr = lSineReal * aVector[lMMax - 1] - lSineImaginary * aVector[lMMax];
                        double tpi = lSineReal * aVector[lMMax] + lSineImaginary * aVector[lMMax - 1];
                        aVector[lMMax - 1] = aVector[i - 1] - tpr;
                        aVector[lMMax] = aVector[i] - tpi;
                        aVector[i - 1] += tpr;
                        aVector[i] += tpi;
                    }
                    lTemp = lSineReal;
                    lSineReal = lSineReal * lFactorReal - lSineImaginary * lFactorImaginary + lSineReal;
                    lSineImaginary = lSineImaginary * lFactorReal + lTemp * lFactorImaginary + lSineImaginary;
                }
            }
            return aVector;
        }

        public static void Swap(double[] aArray, int aLeftIndex, int aRightIndex)
        {
            double lTempValue = 0;
            lTempValue = aArray[aRightIndex];
            aArray[aRightIndex] = aArray[aLeftIndex];
            aArray[aLeftIndex] = lTempValue;
        }

        /// <summary>
        /// aData must hold points aOffset to aOffset + aLength - 1. The imaginary slots are left at
        /// zero.
        /// </summary>
        public static double[] WindowedRealDataToComplexArray(DataPointCollection aData, int aOffset, int aLength, WindowEnum aWindow)
        {
            double[] lResult = new double[aLength * 2];
            for (int i = 0; i < aLength; i++)
            {
                lResult[2 * i] = aData[aOffset + i].YValues[0] * Window(aWindow, i, aLength);
                lResult[(2 * i) + 1] = 0;
            }
            return lResult;
        }

        /// <summary>
        /// Hanning divides by aSize, so index 0 gives 0 and index aSize/2 gives 1; for example,
        /// size 8 and index 2 give 0.5. FlatTop is a five-term cosine sum divided by a constant. An
        /// unknown value yields 0.
        /// </summary>
        public static double Window(WindowEnum aWindow, int aIndex, int aSize)
        {
            double lResult = 0;
            switch (aWindow)
            {
                case WindowEnum.Hanning:
                    lResult = 0.5 - 0.5 * Math.Cos(2 * Math.PI * aIndex / aSize);
                    break;
                case WindowEnum.Rectangular:
                    lResult = 1;
                    break;
                case WindowEnum.FlatTop:
                    lResult = (0.21557894349098206 - 0.41663157939910889 * Math.Cos(2.0 * Math.PI * aIndex / aSize) + 0.27726316452026367 * Math.Cos(4.0 * Math.PI * aIndex / aSize) - 0.083578944206237793 * Math.Cos(6.0 * Math.PI * aIndex / aSize) + 0.0069473679177463055 * Math.Cos(8.0 * Math.PI * aIndex / aSize)) / 0.2199999988079071;
                    break;
            }
            return lResult;
        }
    }
}
