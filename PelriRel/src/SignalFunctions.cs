/*
 * Converts waveforms and spectra between acceleration, velocity and displacement, band-pass
 * filters and envelopes waveforms, and changes their sample rate, all by rewriting the SignalData
 * passed in. Each bool-returning method clears the static Error string, works in place, records a
 * message on failure and returns whether Error is still empty, so callers read Error after a false
 * result. EnvelopeDetector chains BandFilter2, a magnitude step, a biquad low-pass built by
 * MITEVIO_LPF_set and stepped by MITEVIO_LPF, an optional FIR decimation cached in static fields
 * across calls, and padding to a power of two.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using PelriRel;
using System.Windows.Forms;

namespace PelriRel
{
    class SignalFunctions
    {
        /// <summary>
        /// Shared by all operations here. Each bool method resets it and sets it on failure, so it
        /// only describes the latest call.
        /// </summary>
        public static string Error { get; set; }
        
        /// <summary>
        /// Acceleration waveforms go through SignalExtras.Integrate with a 10 Hz high-pass, which
        /// updates DomainType itself, and displacement waveforms are differenced. Spectra are
        /// scaled per point by frequency. A None domain is left as is and still returns true. Any
        /// exception turns into Maths Error.
        /// </summary>
        public static bool Velocity(SignalData ASignal, double ScaleAV, double ScaleDV)
        {
            Error = "";
            try
            {
                if (ASignal.SignalType == SignalData.SignalTypes.FFT)
                {
                    if (ASignal.DomainType != SignalData.SignalDomainTypes.Velocity)
                    {
                        if (ASignal.DomainType == SignalData.SignalDomainTypes.Acceleration)
                        {
                            SignalFunctionsHelper.IntegrateFFT(ASignal.Data, SignalDataHelper.Interval(ASignal), ScaleAV);
                            ASignal.DomainType = SignalData.SignalDomainTypes.Velocity;
                        }
                        else if (ASignal.DomainType == SignalData.SignalDomainTypes.Displacement)
                        {
                            SignalFunctionsHelper.DifferentiateFFT(ASignal.Data, SignalDataHelper.Interval(ASignal), ScaleDV);
                            ASignal.DomainType = SignalData.SignalDomainTypes.Velocity;
                        }
                    }
                }
                else
                {
                    if (ASignal.DomainType != SignalData.SignalDomainTypes.Velocity)
                    {
                        if (ASignal.DomainType == SignalData.SignalDomainTypes.Acceleration)
                        {
                            SignalExtras.Integrate(ASignal, 10, 1, ScaleAV);
                        }
                        else if (ASignal.DomainType == SignalData.SignalDomainTypes.Displacement)
                        {
                            SignalFunctionsHelper.Differentiate(ASignal.Data, SignalDataHelper.Interval(ASignal), ScaleDV);
                            ASignal.DomainType = SignalData.SignalDomainTypes.Velocity;
                        }
                    }
                }
            }
            catch
            {
                Error = "Maths Error";
            }
            return Error.Equals("");
        }

        /// <summary>
        /// Acceleration spectra are integrated twice, first with ScaleAV and then with ScaleVD.
        /// Acceleration waveforms use one two-pass integration with a 20 Hz high-pass and the
        /// product of both scales.
        /// </summary>
        public static bool Displacement(SignalData ASignal, double ScaleAV, double ScaleVD)
        {
            Error = "";
            try
            {
                if (ASignal.SignalType == SignalData.SignalTypes.FFT)
                {
                    if (ASignal.DomainType != SignalData.SignalDomainTypes.Displacement)
                    {
                        if (ASignal.DomainType == SignalData.SignalDomainTypes.Velocity)
                        {
                            SignalFunctionsHelper.IntegrateFFT(ASignal.Data, SignalDataHelper.Interval(ASignal), ScaleVD);
                            ASignal.DomainType = SignalData.SignalDomainTypes.Displacement;
                        }
                        else if (ASignal.DomainType == SignalData.SignalDomainTypes.Acceleration)
                        {
                            SignalFunctionsHelper.IntegrateFFT(ASignal.Data, SignalDataHelper.Interval(ASignal), ScaleAV);
                            SignalFunctionsHelper.IntegrateFFT(ASignal.Data, SignalDataHelper.Interval(ASignal), ScaleVD);
                            ASignal.DomainType = SignalData.SignalDomainTypes.Displacement;
                        }
                    }
                }
                else
                {
                    if (ASignal.DomainType != SignalData.SignalDomainTypes.Displacement)
                    {
                        if (ASignal.DomainType == SignalData.SignalDomainTypes.Velocity)
                        {
                            SignalExtras.Integrate(ASignal, 10, 1, ScaleVD);
                        }
                        else if (ASignal.DomainType == SignalData.SignalDomainTypes.Acceleration)
                        {
                            SignalExtras.Integrate(ASignal, 20, 2, ScaleAV * ScaleVD);
                        }
                    }
                }
            }
            catch
            {
                Error = "Maths Error";

            }
            return Error.Equals("");
        }


        /// <summary>
        /// Cached across calls and rebuilt only when the decimation ratio changes.
        /// </summary>
        public static FIRDecimator MyDecimator;
        public static int MyLastRatio = 0;

        /// <summary>
        /// Only time waveforms are handled. BandFilter2 keeps aWindowStartHz to aWindowEndHz, the
        /// magnitude is low-passed at fs/2.56 and multiplied by a correction picked from envfmax
        /// and aWindowStartHz. The signal is then optionally decimated by latestRatio, and finally
        /// either resized to finalSamples or padded to a power of two. Data is replaced, and
        /// SampleRate too when decimating.
        /// </summary>
        public static bool EnvelopeDetector(SignalData aSignal, double aWindowStartHz, double aWindowEndHz,
            int latestRatio, int finalSamples, double envfmax  )
        {
            Error = "";

            try{
                double fs = aSignal.SampleRate;
                // length is Count - 1, the same point count BandFilter2 transforms.
                int length = aSignal.Data.Count - 1;
                if (aSignal.SignalType == SignalData.SignalTypes.TimeWaveform)
                {
                    BandFilter2(aSignal, aWindowStartHz, aWindowEndHz);
                    double[] A = GraphUtil.Copy(aSignal.Data);
                    double[] E = GraphUtil.Copy(aSignal.Data);
                    double[] X;
                    X = new double[E.Length];
                    double correction = 1;
                    lpf_para LPFdata;
                    lpf_old_data Old_data;

                    // Both arrays are copies of the filtered samples, so each X[i] comes to
                    // √2·|y|; for example, y = -3 gives about 4.24.
                    for (int i = 0; i < X.Length; i++)
                    {
                        X[i] = Math.Sqrt(Math.Pow(E[i], 2) + Math.Pow(A[i], 2));
                    }

                    // Corrections match on exact equality of both values, and any pair not listed
                    // uses 1. envfmax 15000, 20000 and 30000 ignore the start frequency.
                    if (envfmax == 100)
                    {
                        if (aWindowStartHz == 5) { correction = 0.7008; }
                        else if (aWindowStartHz == 50) { correction = 0.7;  }
                        else if (aWindowStartHz == 500) { correction = 0.51; }
                        else if (aWindowStartHz == 5000) { correction = 0.17; }
                        else { correction = 1; }
                    }
                    else if (envfmax == 250)
                    {
                        if (aWindowStartHz == 50) { correction = 0.81; }
                        else if (aWindowStartHz == 500) { correction = 0.58; }
                        else if (aWindowStartHz == 5000) { correction = 0.22; }
                        else { correction = 1; }
                    }
                    else if (envfmax == 500)
                    {
                        if (aWindowStartHz == 50) { correction = 0.99; }
                        else if (aWindowStartHz == 500) { correction = 0.65; }
                        else if (aWindowStartHz == 5000) { correction = 0.43; }
                        else { correction = 1; }
                    }
                    else if(envfmax == 1000){
                        if (aWindowStartHz == 50) { correction = 1.09; }
                        else if (aWindowStartHz == 500) { correction = 0.71; }
                        else if (aWindowStartHz == 5000) { correction = 0.65; }
                        else { correction = 1; }
                    }
                    else if(envfmax == 2000){
                        if (aWindowStartHz == 500) { correction = 0.79; }
                        else if (aWindowStartHz == 5000) { correction = 0.89;    }
                        else { correction = 1; }
                    }
                    else if(envfmax == 5000){
                        if (aWindowStartHz == 500) { correction = 1.12; }
                        else if (aWindowStartHz == 5000) { correction = 1.16; }
                        else { correction = 1; }
                    }
                    else if(envfmax == 10000){
                        if (aWindowStartHz == 500) { correction = 1.18; }
                        else if (aWindowStartHz == 5000) { correction = 1.157; }
                        else { correction = 1; }
                    }
                    else if(envfmax == 15000){ correction =  1.21 ; }
                    else if(envfmax == 20000){ correction = 1.22;  }
                    else if(envfmax== 30000){ correction = 1.25 ;  }
                    else { correction = 1;}

                    LPFdata = new lpf_para();
                    Old_data = new lpf_old_data();
                    // The cutoff is fs/2.56 (e.g. 25600 Hz sampling gives 10000 Hz) with Q 0.707,
                    // and the sample rate is truncated to int.
                    LPFdata = MITEVIO_LPF_set((int)aSignal.SampleRate, (fs / 2.56), 0.707);
                    // The filter starts from rest. The state returned by each step is fed into the
                    // next, and its y1 is the new output.
                    Old_data.x1 = Old_data.x2 = 0;
                    Old_data.y1 = Old_data.y2 = 0;
                    for (int i = 0; i < X.Length; i++)
                    {
                        Old_data = MITEVIO_LPF(X[i], LPFdata, Old_data);
                        X[i] = Old_data.y1 * correction;
                    }

                    // ReSamplingLength is the count used for the power-of-two padding below;
                    // without decimation it is Count - 1.
                    int ReSamplingLength = length;
                    GraphUtil.Copy(X, aSignal.Data);
                    if (latestRatio > 1)
                    {
                        if (MyDecimator == null || MyLastRatio != latestRatio)
                        {
                            MyDecimator = new FIRDecimator(latestRatio);
                            MyLastRatio = latestRatio;
                        }
                        // Data is resized to the count NeededSamples asks for and replaced by the
                        // decimator output. The rate is divided by the ratio, e.g. 25600 Hz with
                        // ratio 4 gives 6400 Hz.
                        ReSamplingLength = FIRDecimator.NeededSamples(MyLastRatio, finalSamples);
                        aSignal.Data = GraphUtil.ReSize(aSignal.Data, ReSamplingLength);
                        GraphUtil.Copy(MyDecimator.Process(aSignal.Data, finalSamples), aSignal.Data);
                        ReSamplingLength = aSignal.Data.Count;
                        aSignal.SampleRate /= latestRatio;
                    }
                    // Longer results are resized to finalSamples. Shorter ones are padded only
                    // when their count is not already a power of two.
                    if (aSignal.Data.Count > finalSamples)
                    {
                        aSignal.Data = GraphUtil.ReSize(aSignal.Data, finalSamples);
                    }
                    else
                    {
                        // Smallest power of two not below ReSamplingLength, e.g. 1000 gives 1024.
                        int mLength = (int)Math.Pow(2, Math.Ceiling(Math.Log10(ReSamplingLength) / Math.Log10(2)));
                        if (mLength != ReSamplingLength)
                        {
                            double[] newdata = GraphUtil.Copy(aSignal.Data);
                            // Since ReSamplingLength ≤ mLength < 2·ReSamplingLength, integer
                            // division makes offset 0. The samples therefore stay at the start,
                            // followed by zeros.
                            int offset = mLength / ReSamplingLength / 2;
                            double[] data = new double[mLength];
                            for (int i = 0; i < ReSamplingLength; i++)
                            {
                                data[i + offset] = newdata[i];
                            }
                            // The point list grows to mLength, spaced like its last two points.
                            for (int i = aSignal.Data.Count; i < mLength; i++)
                            {
                                // Needs at least two existing points to extend the X spacing.
                                aSignal.Data.AddXY(2 * aSignal.Data[i - 1].XValue - aSignal.Data[i - 2].XValue, 0);
                            }
                            GraphUtil.Copy(data, aSignal.Data);
                            // The forward transform is followed directly by the inverse scaled by
                            // 1/N, so the real parts written back equal the padded samples up to
                            // rounding.
                            double[] spectrum = SignalExtras.FFT(aSignal.Data, 0, aSignal.Data.Count, SignalExtras.WindowEnum.Rectangular);

                            GraphUtil.Copy(FlatComplexToRealTimeDomain(SignalExtras.ScaleArray(SignalExtras.ComplexIFFT(spectrum),
                                (1 / (double)aSignal.Data.Count))), aSignal.Data);
                        }
                    }
                }
                else
                {
                    Error = "Not TimeWave Data";
                }
            }
            catch(Exception ex)
            {
                // Exceptions from BandFilter2, the decimator and the resizing calls all land here.
                Error = "FFT Error: " + ex.Message;
            }
            return Error.Equals("");
        }

        
        /// <summary>
        /// Filters in the frequency domain over Count - 1 points and does not catch exceptions
        /// itself. Non-waveform signals are left unchanged and return false.
        /// </summary>
        public static bool BandFilter2(SignalData aSignal, double aStartHz, double aEndHz)
        {
            Error = "";

            if (aSignal.SignalType == SignalData.SignalTypes.TimeWaveform)
            {
                //FIR band pass in Freq domain
                int length = aSignal.Data.Count - 1;
                double[] x = SignalExtras.FFT(aSignal.Data, 0, length, SignalExtras.WindowEnum.Rectangular);
                double hzPerBin = aSignal.SampleRate / length;
                // Bin edges round up and are held below length/2. For example, 25600 Hz over 1024
                // points is 25 Hz per bin, so 500 to 10000 Hz keeps bins 20 to 400.
                int StartBin = (int)Math.Ceiling(aStartHz / hzPerBin);
                if (StartBin > (length / 2))
                {
                    StartBin = (length / 2) - 1;
                }
                int EndBin = (int)Math.Ceiling(aEndHz / hzPerBin);
                if (EndBin > (length / 2))
                {
                    EndBin = (length / 2) - 1;
                }
                // Mirror bins sit at the conjugate position length - k.
                int NegEndBin = length - EndBin;
                int NegStartBin = length - StartBin;

                int spectrumLength = x.Length / 2;

                x[0] = 0;
                x[1] = 0;
                // With those numbers the mirrors are 624 and 1004, so bins 1-19, 401-623 and
                // 1005-1023 are cleared; DC is cleared in every case.
                for (int i = 1; i < spectrumLength; i++)
                {
                    if (i < StartBin || ((i > EndBin) && (i < NegEndBin)) || (i > NegStartBin))
                    {
                        int idx = i * 2;
                        x[idx] = 0;
                        x[idx + 1] = 0;
                    }
                }
                // The inverse is scaled by the transform length.
                double[] X = FlatComplexToRealTimeDomain(SignalExtras.ScaleArray(SignalExtras.ComplexIFFT(x), (1 / (double)length)));
                // The final point, outside the transform, repeats the last filtered sample.
                for (int i = 0, count = aSignal.Data.Count; i < count; i++)
                {
                    aSignal.Data[i].YValues[0] = X[Math.Min(i, length - 1)];
                }
            }
            else
            {
                Error = "Wrong Domain Type"; // should have never occurred
            }
            return Error.Equals("");
        }

        /// <summary>
        /// Keeps the real part of each interleaved pair, which halves the length.
        /// </summary>
        public static double[] FlatComplexToRealTimeDomain(double[] aComplexTimeDomain)
        {
            double[] lResult = new double[aComplexTimeDomain.Length / 2];
            for (int i = 0; i < lResult.Length; i++)
            {
                lResult[i] = aComplexTimeDomain[(i * 2) + 0];
            }
            return lResult;
        }

        /// <summary>
        /// Second-order low-pass biquad coefficients in the standard cookbook form; sampleRate is
        /// the sample rate, truncated to int by the caller.
        /// </summary>
        public static lpf_para MITEVIO_LPF_set(int sampleRate, double cutoff, double Q)
        {
            lpf_para temp = new lpf_para();
            /* b0 b1 b2 a0 a1 a2 */
            double w;
            double cos;
            double sin;
            double al;
            // w is the cutoff as an angle per sample, and al sets the resonance; Q 0.707 gives a
            // Butterworth response. The coefficients are left unnormalized, and MITEVIO_LPF
            // divides by a0.
            w = 2 * Math.PI * cutoff / sampleRate;
            sin = Math.Sin(w);
            cos = Math.Cos(w);
            al = sin / (2.0 * Q);
            temp.b0 = (1 - cos) / 2.0;
            temp.b1 = 1 - cos;
            temp.b2 = (1 - cos) / 2.0;
            temp.a0 = 1 + al;
            temp.a1 = -2 * cos;
            temp.a2 = 1 - al;
            return temp;
        }

        public static lpf_old_data MITEVIO_LPF(double input, lpf_para spec, lpf_old_data Old_data)
        {
            lpf_old_data temp = new lpf_old_data();
            double output = (spec.b0 / spec.a0) * input + (spec.b1 / spec.a0) * Old_data.x1 + (spec.b2 / spec.a0) * Old_data.x2 - (spec.a1 / spec.a0) * Old_data.y1 - (spec.a2 / spec.a0) * Old_data.y2;
            temp.x2 = Old_data.x1;
            temp.x1 = input;
            temp.y2 = Old_data.y1;
            temp.y1 = output;
            return temp;
        }

        /// <summary>
        /// Positive multipliers insert zeros between samples: [a, b] by 3 becomes [a, 0, 0, b, 0,
        /// 0]. Negative ones keep every |m|-th sample: 10 samples by -3 keep indexes 0, 3 and 6. No
        /// filtering is applied, and SampleRate is multiplied or divided to match. Zero changes
        /// nothing and returns true.
        /// </summary>
        public static bool ReSample(SignalData ASignal, int AMultiplier)
        {
            Error = "";
            if (ASignal.SignalType == SignalData.SignalTypes.TimeWaveform)
            {
                try
                {
                    double[] OSigBuffer = GraphUtil.Copy(ASignal.Data);
                    double[] NSigBuffer;
                    if (AMultiplier > 0)
                    {
                        NSigBuffer = new double[OSigBuffer.Length * AMultiplier];
                        int Samples = 0;
                        for (int i = 0; i < NSigBuffer.Length; i++)
                        {
                            if ((i % AMultiplier) == 0)
                            {
                                NSigBuffer[i] = OSigBuffer[Samples];
                                Samples++;
                            }
                            else
                            {
                                NSigBuffer[i] = 0;
                            }
                        }
                        ASignal.SampleRate = ASignal.SampleRate * AMultiplier;
                        ASignal.Data = GraphUtil.ReSize(ASignal.Data, NSigBuffer.Length);
                        GraphUtil.Copy(NSigBuffer, ASignal.Data);
                    }
                    else if (AMultiplier < 0)
                    {
                        AMultiplier = Math.Abs(AMultiplier);
                        int Step = AMultiplier;
                        NSigBuffer = new double[OSigBuffer.Length / AMultiplier];
                        int Samples = 0;
                        int i = 0;
                        while (i < OSigBuffer.Length && Samples < NSigBuffer.Length)
                        {
                            NSigBuffer[Samples] = OSigBuffer[i];
                            i = i + Step;
                            Samples++;
                        }
                        ASignal.SampleRate = ASignal.SampleRate / AMultiplier;
                        ASignal.Data = GraphUtil.ReSize(ASignal.Data, NSigBuffer.Length);
                        GraphUtil.Copy(NSigBuffer, ASignal.Data);
                    }
                }
                catch (Exception e)
                {
                    Error = e.Message;
                }
            }
            else
            {
                Error = "Wrong Domain Type";
            }
            return Error == "";
        }
    }

    /// <summary>
    /// Biquad coefficients as produced by MITEVIO_LPF_set.
    /// </summary>
    class lpf_para
    {
        public double a0;
        public double a1;
        public double a2;
        public double b0;
        public double b1;
        public double b2;
    }

    /// <summary>
    /// x1/x2 are the last two inputs and y1/y2 the last two outputs.
    /// </summary>
    class lpf_old_data
    {
        public double x1;
        public double x2;
        public double y1;
        public double y2;
    }
}
