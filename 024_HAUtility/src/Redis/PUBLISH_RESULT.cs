/*
 * Carries the outcome of a Redis publish: an error value plus how many clients received the
 * message.
 */
using System;

namespace HAUtility.Redis
{
    public struct PUBLISH_RESULT
    {
        public REDIS_PUBLISH_ERROR publish_error;
        public Int32 receivedClientCount;

        public PUBLISH_RESULT(REDIS_PUBLISH_ERROR error, Int32 count)
        {
            this.publish_error = error;
            this.receivedClientCount = count;
        }

        /// <summary>
        /// Error-only form, which sets the received-client count to zero.
        /// </summary>
        public PUBLISH_RESULT(REDIS_PUBLISH_ERROR error)
        {
            this.publish_error = error;
            this.receivedClientCount = 0;
        }
    }
}
