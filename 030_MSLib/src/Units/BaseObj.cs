using System;

namespace MSLib.Units
{
    // Base Object (master)
    [Serializable]
    public class BaseObj
	{
        public BASE_OBJ_TYPE m_nBaseType;   // (protected) object type - constructor

		/// <summary>
		/// Stays NONE until a derived constructor sets its own type.
		/// </summary>
		public BaseObj()
		{
			m_nBaseType = BASE_OBJ_TYPE.NONE;
		}
    }
}
