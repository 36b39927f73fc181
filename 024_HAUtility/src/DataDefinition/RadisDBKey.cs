/*
 * Holds a set of HA status values as strings, shared through a lazily created instance from
 * GetInstance. Every public property reads and writes its private backing value under one lock
 * object. Each single read or write is serialized against all the others, but reading several
 * properties in a row is not one atomic step. The constructor starts STATE at "Disable",
 * ISHA_ENABLE at "false" and everything else at an empty string.
 */
using log4net;

namespace HAUtility.DataDefinition
{
    public class RadisDBKey
    {        
        /// <summary>
        /// Created on the first GetInstance call. The constructor is public, so other instances,
        /// each with its own lock, can also exist.
        /// </summary>
        private static RadisDBKey _RadisDBKey;
        public static RadisDBKey GetInstance()
        {
            if (_RadisDBKey == null)
            {
                _RadisDBKey = new RadisDBKey();
            }

            return _RadisDBKey;
        }
        /// <summary>
        /// The backing values are private auto-properties, reached only through the locked public
        /// properties below.
        /// </summary>
        private string _state{ get; set; }




        private string _recovery_state { get; set; }
                /// <summary>
                /// The lock is held only across a single get or set. So a caller that reads STATE
                /// and then writes it can interleave with another thread doing the same.
                /// </summary>
                public string STATE
        {
            get
            {
                lock (lockStatus)
                {
                    return _state;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _state = value;

                }
            }

        }

        public string RECOVERY_STATE
        {
            get
            {
                lock (lockStatus)
                {
                    return _recovery_state;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _recovery_state = value;

                }
            }

        }



        private string _mode { get; set; }
        public string MODE
        {
            get
            {

                lock (lockStatus)
                {
                    return _mode;
                }
            }

            set
            {

                lock (lockStatus)
                {
                    _mode = value;

                }
            }

        }




        private string _replace { get; set; }
        public string REPLACE
        {
            get
            {
                lock (lockStatus)
                {
                    return _replace;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _replace = value;

                }
            }

        }



        private string _targetip1 { get; set; }
        public string TARGETIP1
        {
            get
            {
                lock (lockStatus)
                {
                    return _targetip1;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _targetip1 = value;

                }
            }

        }




        private string _targetip2 { get; set; }
        public string TARGETIP2
        {
            get
            {
                lock (lockStatus)
                {
                    return _targetip2;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _targetip2 = value;

                }
            }

        }




        /// <summary>
        /// FAILURE_TIME and RECOVERY_TIME are plain strings; no format is imposed here.
        /// </summary>
        private string _failure_time { get; set; }
        public string FAILURE_TIME
        {
            get
            {
                lock (lockStatus)
                {
                    return _failure_time;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _failure_time = value;

                }
            }

        }

        private string _recovery_time { get; set; }
        public string RECOVERY_TIME
        {
            get
            {
                lock (lockStatus)
                {
                    return _recovery_time;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _recovery_time = value;

                }
            }

        }


        private string _isha_enable { get; set; }
        /// <summary>
        /// Stored as text, starting at "false", not as a bool.
        /// </summary>
        public string ISHA_ENABLE
        {
            get
            {
                lock (lockStatus)
                {
                    return _isha_enable;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _isha_enable = value;

                }
            }

        }      

   
        /// <summary>
        /// NetworkCard MAC
        /// </summary>
        private string _macAddress { get; set; }
        public string MACADDRESS
        {
            get
            {
                lock (lockStatus)
                {
                    return _macAddress;
                }
            }

            set
            {
                lock (lockStatus)
                {
                    _macAddress = value;
                }
            }

        }

        /// <summary>
        /// One lock is shared by every property, so a writer of any one value blocks readers of all
        /// the others.
        /// </summary>
        private object lockStatus { get; set; }

        /// <summary>
        /// Assigns the backing values directly instead of through the locked properties, because
        /// lockStatus is only created at the end.
        /// </summary>
        public RadisDBKey()
        {
            // Settings
            _state = "Disable";
            _recovery_state = "";
            _mode = "";
            _replace = "";
            _targetip1 = "";
            _targetip2 = "";
            _failure_time = "";
            _recovery_time = "";

            _isha_enable = "false";

            // NetworkCard
            _macAddress = "";

            // Sync
            lockStatus = new object();

        }
    }
}
