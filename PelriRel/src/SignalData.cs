/*
 * Holds one signal as chart points, with the value of each point in YValues[0], plus its sample
 * rate and the tags for type, domain, scale and special type that the processing functions read
 * and update as they convert it.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace PelriRel
{
    class SignalData
    {
        public DataPointCollection Data { get; set; }
        public double SampleRate { get; set; }
        public double NoisePowerBandWidth { get; set; }
        public SignalTypes SignalType { get; set; }
        public SignalSpecialTypes SpecialType { get; set; }
        public SignalDomainTypes DomainType { get; set; }
        public SignalScales Scale { get; set; }
        public double RPM { get; set; }

        public enum SignalDomainTypes
        { None = 0, Acceleration = 1, Velocity = 2, Displacement = 3 };
        public enum SignalScales
        { Normal = 0, dB = 1 };
        public enum SignalSpecialTypes
        { Normal = 0, Enveloped = 1, HF = 2 };
        public enum SignalTypes
        { TimeWaveform = 0, FFT = 1 };
        
    }
}
