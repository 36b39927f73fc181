using System;
using System.Linq;
using CommonLib.Json;

namespace CommonLib
{
    /// <summary>
    /// Common root of the data objects. The data type is fixed at construction and has no setter.
    /// </summary>
    [Serializable]
    public class BaseObj
    {
        #region Member Variable
        protected DATA_TYPE m_nDataType;
        public BASE_OBJ_TYPE m_nBaseType = BASE_OBJ_TYPE.NONE;   // object type - set by RequestObj, EventObj, MediaObj
        #endregion

        #region Constructor
        public BaseObj()
        {
        }

        public BaseObj(DATA_TYPE nDataType)
        {
            m_nDataType = nDataType;
        }
        #endregion

        #region Get/Set
        public DATA_TYPE DataType
        {
            get { return m_nDataType; }
        }

        public Guid m_ParentUuid;
        [MessageDistributor(MessageType.All)]
        public Guid ParentUuid
        {
            get { return m_ParentUuid; }
            set { m_ParentUuid = value; }
        }

        public Guid m_Uuid;
        [MessageDistributor(MessageType.All)]
        public Guid Uuid
        {
            get { return m_Uuid; }
            set { m_Uuid = value; }
        }

        [MessageDistributor(MessageType.All)]
        virtual public String TypeName
        {
            // Uses the runtime type, so a derived object reports its own class name.
            get { return GetType().Name; }
        }
        #endregion

        // Shallow copy; the derived objects hide it with their own typed Copy().
        public BaseObj Copy()
        {
            return (BaseObj)MemberwiseClone();
        }

        /// <summary>The name of a named object (config, unit, role); empty for the others.</summary>
        public virtual String Name
        {
            get { return ""; }
            // The value is discarded here; only derived types that override Name keep it.
            set { }
        }
    }
}
