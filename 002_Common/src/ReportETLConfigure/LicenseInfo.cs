using System;

namespace ReportETLConfigure
{
    /// <summary>
    /// A licence key. Only the evaluation key is accepted: it runs for 30 days from the day it was
    /// activated (from today while it is not activated). Every other key is refused. Two licences
    /// are equal when their keys are.
    /// </summary>
    public class LicenseInfo
    {
        private const string EvaluationKey = "TRY";
        private const int EvaluationDays = 30;

        public LicenseInfo(string licenseKey)
            : this(licenseKey, null)
        {
        }

        internal LicenseInfo(string licenseKey, DateTime? activated)
        {
            LicenseKey = licenseKey ?? string.Empty;
            Activated = activated;
        }

        public string LicenseKey { get; private set; }

        /// <summary>The day of activation, or null for a key that is not stored.</summary>
        internal DateTime? Activated { get; private set; }

        public bool Enable { get { return IsEvaluationVersion(); } }

        public bool IsReportLicense { get { return Enable; } }

        public bool IsEvaluationVersion()
        {
            return LicenseKey.Equals(EvaluationKey);
        }

        public DateTime GetExpirationDate()
        {
            return (Activated ?? DateTime.Today).Date.AddDays(EvaluationDays);
        }

        public override bool Equals(object obj)
        {
            var other = obj as LicenseInfo;
            return other != null && LicenseKey.Equals(other.LicenseKey);
        }

        public override int GetHashCode()
        {
            return LicenseKey.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("LicenseKey={0} Enable={1} Expiration={2:yyyy/MM/dd}", LicenseKey, Enable, GetExpirationDate());
        }
    }
}
