namespace DllLicenseMan.LicenseInfo
{
    // where a licence is set up: read back from the key's memory (AddLicense.IsWrited)
    public enum SetupType
    {
        TRI,
        USB,
    }
}
