namespace LicenseManager
{
    /// <summary>
    /// Queries handed to the licence key API: which keys to look at (scope) and what to return
    /// (the formats), plus the transfer action whose {0} takes the selected key ID.
    /// </summary>
    public static class Global_Variable
    {
        /// <summary>The keys and licences of this computer's licence manager.</summary>
        public static string scope =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
            "<haspscope>" +
            "    <license_manager hostname=\"localhost\" />" +
            "</haspscope>";

        /// <summary>Recipient information of this computer (the ID file), with its host name.</summary>
        public static string idFormat =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
            "<haspformat root=\"location\">" +
            "    <license_manager>" +
            "       <attribute name=\"id\" />" +
            "       <element name=\"hostname\" />" +
            "       <element name=\"host_fingerprint\" />" +
            "    </license_manager>" +
            "</haspformat>";

        /// <summary>This computer's fingerprint, sent for online activation (C2V).</summary>
        public static string fingerPrintFormat =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
            "<haspformat format=\"host_fingerprint\" />";

        /// <summary>Each key's id, key_type and production_date, and its products' id and name.</summary>
        public static string keyInfoFormat2 =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
            "<haspformat root=\"hasp_info\">" +
            "    <hasp>" +
            "       <element name=\"id\" />" +
            "       <element name=\"key_type\" />" +
            "       <element name=\"production_date\" />" +
            "       <product>" +
            "          <attribute name=\"id\" />" +
            "          <attribute name=\"name\" />" +
            "       </product>" +
            "    </hasp>" +
            "</haspformat>";

        /// <summary>Moves the licences of key {0} to the recipient.</summary>
        public static string rehostAction =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
            "<rehost>" +
            "    <hasp id=\"{0}\" />" +
            "</rehost>";
    }
}
