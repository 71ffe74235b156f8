namespace PelriRel
{
    /// <summary>
    /// Settings the signal code reads: the display units the graph windows set from the unit
    /// setting, and whether resampling goes through the FIR decimator.
    /// </summary>
    static class CoreSettings
    {
        public static DBUnit.UnitType Units { get; set; }
        public static bool UseFIRDecimator { get; set; }
    }
}
