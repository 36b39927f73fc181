/*
 * Keeps the process-wide license in two static fields: the feature id and a capability bit mask.
 * SetLicense replaces both, ClearLicense removes bits for one feature id, and CheckActivation
 * tests the requested bits against the mask. Until SetLicense runs, the id is PROMOTION and the
 * capabilities are NONE.
 */
namespace CommonLib
{
    public static class LicenseHandler
    {
        /// <summary>
        /// NO_LICENSE discards the passed bits, and ENTERPRISE and CUSTOMIZE OR them onto a fixed
        /// built-in mask. PROMOTION and any other id store them as given. Each call replaces the
        /// previous mask rather than adding to it.
        /// </summary>
        static public void SetLicense(LICENSE_FEATURE_ID nFeatureID, LICENSE_CAP nCapability)
        {
            m_nFeatureID = nFeatureID;

            switch (nFeatureID)
            {
                case LICENSE_FEATURE_ID.NO_LICENSE:
                    m_nCapability = LICENSE_CAP.NONE;
                    break;
                case LICENSE_FEATURE_ID.PROMOTION:
                    m_nCapability = nCapability;
                    break;
                case LICENSE_FEATURE_ID.ENTERPRISE:
                    m_nCapability = (LICENSE_CAP)0x17864BDUL | nCapability;
                    break;
                case LICENSE_FEATURE_ID.CUSTOMIZE:
                    m_nCapability = (LICENSE_CAP)0x1AFEFDBFUL | nCapability;
                    break;
                default:
                    m_nCapability = nCapability;
                    break;
            }
        }

        /// <summary>
        /// Only CALDAVIO_TC10 has an effect: it removes TRANSCODER together with the passed bits. Other
        /// ids leave capabilities unchanged.
        /// </summary>
        static public void ClearLicense(LICENSE_FEATURE_ID nFeatureID, LICENSE_CAP nCapability)
        {
            switch (nFeatureID)
            {
                case LICENSE_FEATURE_ID.CALDAVIO_TC10:
                    m_nCapability = (LICENSE_CAP)((ulong)m_nCapability & ~(ulong)(LICENSE_CAP.TRANSCODER | nCapability));
                    break;
            }
        }

        /// <summary>
        /// Requires every requested bit: with only A set, asking for A|B returns false.
        /// </summary>
        static public bool CheckActivation(LICENSE_CAP nCapability)
        {
            if ((m_nCapability & nCapability) == nCapability)
            {
                return true;
            }
            return false;
        }

        static public LICENSE_FEATURE_ID GetLicenseFeatureID()
        {
            return m_nFeatureID;
        }

        static private LICENSE_FEATURE_ID m_nFeatureID = LICENSE_FEATURE_ID.PROMOTION;
        static private LICENSE_CAP m_nCapability = LICENSE_CAP.NONE;
    }
}
