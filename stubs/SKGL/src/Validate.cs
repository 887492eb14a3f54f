// Stand-in for the SKGL licence-key library (class SKGL.Validate), used because SKGL is not served.
// It validates no key: every key is refused (IsValid false, no features, no days left), so the
// licence check stays in force and the trial limits apply.
namespace SKGL
{
    public class Validate
    {
        /// <summary>The key to check. Stored only; no key is ever accepted.</summary>
        public string Key { get; set; }

        /// <summary>The product's secret phrase. Stored only; no key is ever accepted.</summary>
        public string secretPhase { get; set; }

        /// <summary>Always false: this stand-in validates no key.</summary>
        public bool IsValid
        {
            get { return false; }
        }

        /// <summary>No key is valid, so no feature list is given.</summary>
        public bool[] Features
        {
            get { return null; }
        }

        /// <summary>No key is valid, so no day is left.</summary>
        public int DaysLeft
        {
            get { return 0; }
        }
    }
}
