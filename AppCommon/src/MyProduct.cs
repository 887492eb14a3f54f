namespace Common
{
    /// <summary>
    /// The products a licence key can be for. The name is part of a key's secret phrase
    /// (LicenseManager.GetProdPhase), so each product keeps its own name and value.
    /// </summary>
    public enum MyProduct { ServerOnly, SERVER, ApptFact, RMCISS, RSched, Doc, Client, PRO1, PRO2, PRO3, PRO4 }
}
