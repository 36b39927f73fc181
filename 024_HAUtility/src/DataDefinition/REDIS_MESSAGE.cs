using System;

namespace HAUtility.DataDefinition
{
    /// <summary>
    /// Redis를 통해 Message 공유.
    /// </summary>
    [Serializable]
    public class REDIS_MESSAGE : ICloneable
    {
        /// <summary>
        /// 클라이언트 IP/Port 정보
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 서비스 대상 클러스터 InterConnect IP
        /// </summary>
        public string ServiceAddress { get; set; }

        /// <summary>
        /// 서비스 대상 클러스터 InterConnect Subnet Mask
        /// </summary>
        public string ServiceSubnet { get; set; }

        /// <summary>
        /// 서비스 대상 클러스터 에러신호(Timeout,Exception, Error) ID
        /// </summary>
        public REDIS_MESSAGE_TYPE MessageType { get; set; }

        /// <summary>
        /// 요청에 대한 응답 결과.
        /// </summary>
        public MESSAGE_RESPONSE MessageResponse { get; set; }

        /// <summary>
        /// Publisher
        /// </summary>
        public string PublisherAddress { get; set; }

        /// <summary>
        /// Consumer
        /// </summary>
        public string ConsumerAddress { get; set; }

        /// <summary>
        /// Client NetworkCard MAC Address
        /// </summary>
        public string clientNetworkCardMAC { get; set; }


        /// <summary>
        /// Parameterless constructor leaves MessageResponse null, unlike the full constructor, so
        /// readers must handle a null response.
        /// </summary>
        public REDIS_MESSAGE()
        { }

        /// <summary>
        /// Only MessageType is set here; every address field and MessageResponse stay null.
        /// </summary>
        public REDIS_MESSAGE(REDIS_MESSAGE_TYPE messageType)
        {
            this.MessageType = messageType;
        }

        public REDIS_MESSAGE(string clientAddress, string targetAddress, string targetSubnet, REDIS_MESSAGE_TYPE messageType, string publisherAddress, string consumerAddress, string clientNetworkCardMAC)
        {
            this.Id = clientAddress;
            this.ServiceAddress = targetAddress;
            this.ServiceSubnet = targetSubnet;
            this.MessageType = messageType;

            this.PublisherAddress = publisherAddress;
            this.ConsumerAddress = consumerAddress;
            this.clientNetworkCardMAC = clientNetworkCardMAC;

            // The full constructor always attaches an empty response so callers can fill it in
            // without a null check.
            this.MessageResponse = new MESSAGE_RESPONSE();
        }

        /// <summary>
        /// Client Data Clone
        /// </summary>
        /// <returns>Return Client Data</returns>
        public object Clone()
        {
            // Strings are immutable so copying references is enough; only MessageResponse is a
            // mutable object and gets its own clone.
            REDIS_MESSAGE ret = new REDIS_MESSAGE();
            ret.Id = this.Id;
            ret.ServiceAddress = this.ServiceAddress;
            ret.ServiceSubnet = this.ServiceSubnet;
            ret.MessageType = this.MessageType;

            // A null response stays null in the copy rather than becoming an empty one, so the
            // clone matches the source exactly.
            if (this.MessageResponse != null)
            {
                ret.MessageResponse = (MESSAGE_RESPONSE)this.MessageResponse.Clone();
            }
            else {
                ret.MessageResponse = null;
            }
            ret.PublisherAddress = this.PublisherAddress;
            ret.ConsumerAddress = this.ConsumerAddress;
            ret.clientNetworkCardMAC = this.clientNetworkCardMAC;
            return ret;
        }
    }
}
