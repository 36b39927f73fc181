/*
 * Holds the parts of an RTSP digest authorization: command, nonce, uri, realm, username and the
 * computed response. Copy is a shallow MemberwiseClone.
 */
using System;

namespace CommonLib.Control
{
    [System.Serializable]
    public class RtspAuthority : BaseObj
    {
        public string command;
        public string nonce;
        public string uri;
        public string realm;
        public string username;
        public string response; //digest value


        public RtspAuthority()
        {

        }
        public RtspAuthority Copy()
        {
            return (RtspAuthority)MemberwiseClone();
        }
    }
}
