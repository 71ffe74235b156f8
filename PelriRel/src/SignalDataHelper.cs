/*
 * Gives the spacing between points. For a waveform it is seconds per sample, and for a spectrum it
 * is the sample rate over twice the point count (e.g. 1024 over 2×512 gives 1 Hz); otherwise it is
 * 1.
 */
namespace PelriRel
{
    class SignalDataHelper
    {
        public static double Interval(SignalData ASignal)
        {
            double result = 1;
            if (ASignal.SampleRate > 0 && ASignal.Data.Count > 1)
            {
                if (ASignal.SignalType == SignalData.SignalTypes.TimeWaveform)
                {
                    result = 1 / ASignal.SampleRate;
                }
                else
                {
                    result = ASignal.SampleRate / (ASignal.Data.Count * 2);

                }
            }
            return result;
        }

    }
}
