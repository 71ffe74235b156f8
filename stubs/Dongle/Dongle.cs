// Stand-in for the USB licence key library (Dongle.dll). There is no key here: every check is refused.
namespace Dongle
{
    public enum VerifyState
    {
        NotVerified,
        Verified,
        LicenseOK,
    }

    public class VerifyResult
    {
        public VerifyState VerifyState { get; protected set; } = VerifyState.NotVerified;
    }

    public static class DongleUtility
    {
        public class VerifyResult : Dongle.VerifyResult
        {
        }

        /// <summary>No USB key is ever found, whatever key or licence file is named.</summary>
        public static VerifyResult VerifyDongle(string rsaPublicKeyXml, string athFileName)
        {
            return new VerifyResult();
        }
    }
}
