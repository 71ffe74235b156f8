/*
 * Turns a frequency range into the first and last point indexes of a signal, using the point
 * spacing from SignalDataHelper.Interval, and writes them into a caller-supplied BinPositions.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using PelriRel;
using System.Windows.Forms;

namespace PelriRel
{
    class SignalInfo
    {
        public static void CalculateBinRange(SignalData ASignal, double AStartHz, double AEndHz, BinPositions bp)
        { // bp should be = new BinPositions();
            int lStartPos = 0;
            int lResultStart = lStartPos;
            int lResultEnd = ASignal.Data.Count - 1;
            double lInterval = SignalDataHelper.Interval(ASignal);
            if (AStartHz > 0 && lInterval > 0)
            {
                // Edges round up: with 2.5 Hz spacing, 10 Hz gives index 4 and 11 Hz gives 5. A
                // limit of zero or less keeps the default 0 or Count - 1, and both results are
                // held below Count.
                lResultStart = (int)Math.Ceiling(AStartHz / lInterval) + lStartPos;
            }
            if (AEndHz > 0 && lInterval > 0)
            {
                lResultEnd = (int)Math.Ceiling(AEndHz / lInterval) + lStartPos;
            }
            int lLength = ASignal.Data.Count;
            if (lResultStart < 0)
            {
                lResultStart = lStartPos;
            }
            if (lResultStart >= lLength)
            {
                lResultStart = lLength - 1;
            }
            if (lResultEnd >= lLength)
            {
                lResultEnd = lLength - 1;
            }
            bp.StartPos = lResultStart;
            bp.EndPos = lResultEnd;
        }
    }

    /// <summary>The first and last bin of a frequency range, filled by CalculateBinRange.</summary>
    class BinPositions
    {
        public int StartPos;
        public int EndPos;
    }
}
