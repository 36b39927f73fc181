using System;
using UNIT_TYPE = ElvoVio.Units.UNIT_TYPE;
using USER_CAP = ElvoVio.Units.USER_CAP;

namespace MSLib.Units
{
    // A user account of the units database: the [User] row OLEDBAdapter reads (UID, type,
    // password, phone, e-mail, function permission) and writes through spUpdateUser.
    [Serializable]
    public class User : Unit
    {
        public String m_strPassword;
        public String m_strPhone;
        public String m_strEmail;
        public USER_CAP m_nFuncPermission;

        public User()
        {
            m_nType = UNIT_TYPE.USER;
            m_strPassword = "";
            m_strPhone = "";
            m_strEmail = "";
            m_nFuncPermission = USER_CAP.NONE;
        }
    }
}
