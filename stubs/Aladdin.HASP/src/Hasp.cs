// Stand-in for the licence dongle's .NET API (Aladdin.HASP), which is not served.
// No dongle is attached here: every call answers HaspStatus.HaspNotFound, no session opens and
// no licence, key or file content is ever produced. Only the members License Manager calls.
using System;

namespace Aladdin.HASP
{
    /// <summary>Call results; the callers single out 7 (no key found) and test only StatusOk.</summary>
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7,
    }

    public enum FeatureOptions
    {
        Default = 0,
    }

    public enum HaspFileId
    {
        Main = 0xfff0,
    }

    /// <summary>A feature to log in to: a number plus search options.</summary>
    public struct HaspFeature
    {
        private int feature;
        private FeatureOptions options;

        public HaspFeature(int feature)
        {
            this.feature = feature;
            this.options = FeatureOptions.Default;
        }

        public static HaspFeature ProgNumDefault
        {
            get { return new HaspFeature(0); }
        }

        public void SetOptions(FeatureOptions add, int remove)
        {
            options = (FeatureOptions)(((int)options & ~remove) | (int)add);
        }
    }

    /// <summary>A data file on the dongle; with no dongle no file can be read or written.</summary>
    public class HaspFile
    {
        private readonly Hasp owner;
        private readonly HaspFileId id;

        internal HaspFile(Hasp owner, HaspFileId id)
        {
            this.owner = owner;
            this.id = id;
        }

        public HaspStatus Read(byte[] buffer, int offset, int length)
        {
            return owner.IsLoggedIn() ? HaspStatus.StatusOk : HaspStatus.HaspNotFound;
        }

        public HaspStatus Write(byte[] buffer, int offset, int length)
        {
            return owner.IsLoggedIn() ? HaspStatus.StatusOk : HaspStatus.HaspNotFound;
        }

        public HaspStatus FileSize(ref int size)
        {
            size = 0;
            return owner.IsLoggedIn() ? HaspStatus.StatusOk : HaspStatus.HaspNotFound;
        }
    }

    /// <summary>A session with the dongle for one feature. Login finds no dongle, so none opens.</summary>
    public class Hasp : IDisposable
    {
        /// <summary>Format that asks GetSessionInfo for the key's description.</summary>
        public const string KeyInfo = "<haspformat format=\"keyinfo\"/>";

        private readonly HaspFeature feature;
        private bool loggedIn;

        public Hasp(HaspFeature feature)
        {
            this.feature = feature;
        }

        public HaspStatus Login(string vendorCode)
        {
            loggedIn = false;
            return HaspStatus.HaspNotFound;
        }

        public bool IsLoggedIn()
        {
            return loggedIn;
        }

        public HaspStatus Logout()
        {
            loggedIn = false;
            return HaspStatus.HaspNotFound;
        }

        public void Dispose()
        {
            loggedIn = false;
        }

        public HaspFile GetFile(HaspFileId fileId)
        {
            return new HaspFile(this, fileId);
        }

        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Encrypt(byte[] data)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Decrypt(byte[] data)
        {
            return HaspStatus.HaspNotFound;
        }

        /// <summary>Reads information about the keys in scope; none is attached.</summary>
        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            return HaspStatus.HaspNotFound;
        }

        /// <summary>Applies an update or transfer file to its key; the key is not attached.</summary>
        public static HaspStatus Update(string updateData, ref string acknowledge)
        {
            return HaspStatus.HaspNotFound;
        }

        /// <summary>Moves a licence from a key in scope to a recipient; no key holds one.</summary>
        public static HaspStatus Transfer(string action, string scope, string vendorCode, string recipient, ref string info)
        {
            return HaspStatus.HaspNotFound;
        }
    }
}
