/*
 * Keeps a per-model capability table that maps each MODEL_CAP key to a MODEL_CAP_VALUE. The
 * constructor fills 61 keys, all with SUPPORT. SetModelCap rebuilds that default table before
 * applying a model's overrides, so values from an earlier call never carry over for the two
 * handled model types. Because the class is marked Serializable, the public dictionary is part of
 * its serialized state.
 */
using System;
using System.Collections.Generic;
using CommonLib;

namespace ElvoVio.Units
{
    [Serializable]
    public class ModelCap : BaseObj
    {
        /// <summary>
        /// Only keys added by Init exist. Reading any other MODEL_CAP through the indexer throws
        /// KeyNotFoundException, while TryGetValue just reports the key as missing.
        /// </summary>
        public Dictionary<MODEL_CAP, MODEL_CAP_VALUE> m_dicModelCap;

        public ModelCap()
        {
            // The dictionary must exist before Init runs, because Init clears it and adds to it.
            m_dicModelCap = new Dictionary<MODEL_CAP, MODEL_CAP_VALUE>();
            Init();
        }

        private void Init()
        {
            // Clear is required because Dictionary.Add throws ArgumentException on a duplicate
            // key. SetModelCap calls Init again on an already filled table, and without the clear
            // it would fail on the first Add.
            m_dicModelCap.Clear();
            m_dicModelCap.Add(MODEL_CAP.SETUP, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.MANUAL_BACKUP, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HARDWARE, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.RECORD, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVENT, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.BACKUP, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NETWORK, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYSTEM, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.HW_REGISTER, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_ACTIVATE, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_CAMERA, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.HW_VIDEO, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.REC_SOLRALIX, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.REC_SCHEDULE, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.REC_EVENT, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.REC_CAMERA, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.EVT_CAMERA, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVT_EMAIL, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.EVT_ALERT, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.EVT_PRESET, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.BACK_SCHEDULE, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.BACK_NAS, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.NET_NETWORK, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.NET_DDNS, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.SYS_USER, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_SET, MODEL_CAP_VALUE.SUPPORT);
            m_dicModelCap.Add(MODEL_CAP.SYS_LOG, MODEL_CAP_VALUE.SUPPORT);

            m_dicModelCap.Add(MODEL_CAP.DATETIME, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.HW_FIRMWARE_UPDATE, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.HW_SHOW_DEVICEPAGE, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.HW_IP_INSTALL, MODEL_CAP_VALUE.SUPPORT);

			// The network-interface and remote entries share the same default; SRN_0000 later sets
			// both NIC keys to DISABLE.
			m_dicModelCap.Add(MODEL_CAP.NET_NIC1, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.NET_NIC2, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.NET_REMOTE, MODEL_CAP_VALUE.SUPPORT);

			m_dicModelCap.Add(MODEL_CAP.NET_DDNS_DALBEREX, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.NET_DDNS_QUAVILOR, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.NET_DDNS_PUBLIC, MODEL_CAP_VALUE.SUPPORT);

			m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_ADD, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_DELETE, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_MODIFY, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_USER_AUTHENTICATION, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LANGUAGE, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_DATE_FORMAT, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_WIN_LOGON, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_OVERWRITE_OPTION, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_IP_FILTER, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_INITIALIZE, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_UPDATER, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_SCHEDULE_RESTART, MODEL_CAP_VALUE.SUPPORT);
		
			// This single key sits between the user-group block and the log-type block, and its
			// value is SUPPORT like every other default.
			m_dicModelCap.Add(MODEL_CAP.SYS_CONFIG, MODEL_CAP_VALUE.SUPPORT);

			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_SYSTEM, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_USER, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_BACKUP, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_RECORDING, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_MOTION, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_ALARM, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_VIDEOLOSS, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.SYS_LOG_IV, MODEL_CAP_VALUE.SUPPORT);

			// These three backup-media keys close the table. Of them, SRN_0000 overrides only DVD,
			// setting it to NOT_SUPPORT.
			m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_USB_HDD, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_DVD, MODEL_CAP_VALUE.SUPPORT);
			m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_FLASH, MODEL_CAP_VALUE.SUPPORT);
		}

		/// <summary>
		/// Each handled case first calls Init, so switching from SRN_0000 to SNS_SF000 puts
		/// EVT_ALERT back to SUPPORT. Any other MODEL_TYPE matches no case and leaves the current
		/// table exactly as it was.
		/// </summary>
		public void SetModelCap(MODEL_TYPE model)
		{
			switch (model)
			{
				case MODEL_TYPE.SNS_SF000:
					Init();
					break;

				case MODEL_TYPE.SRN_0000:
					Init();

					// Indexer assignment replaces the value already there. Every key used below
					// was added by Init, so no entry is created here and none throws.
					m_dicModelCap[MODEL_CAP.EVT_ALERT] = MODEL_CAP_VALUE.NOT_SUPPORT;
					// SRN_0000 changes 8 entries in total: NET_NIC1, NET_NIC2 and SYS_WIN_LOGON
					// become DISABLE, and the other five become NOT_SUPPORT. Callers can therefore
					// see two different non-SUPPORT values.
					m_dicModelCap[MODEL_CAP.NET_NIC1] = MODEL_CAP_VALUE.DISABLE;
					m_dicModelCap[MODEL_CAP.NET_NIC2] = MODEL_CAP_VALUE.DISABLE;
					// After these two lines, NET_DDNS and NET_DDNS_DALBEREX are the only DDNS keys
					// this model keeps as SUPPORT.
					m_dicModelCap[MODEL_CAP.NET_DDNS_QUAVILOR] = MODEL_CAP_VALUE.NOT_SUPPORT;
					m_dicModelCap[MODEL_CAP.NET_DDNS_PUBLIC] = MODEL_CAP_VALUE.NOT_SUPPORT;
					
					// Windows account logon disabled
					m_dicModelCap[MODEL_CAP.SYS_WIN_LOGON] = MODEL_CAP_VALUE.DISABLE;

					// Updater not supported
					m_dicModelCap[MODEL_CAP.SYS_UPDATER] = MODEL_CAP_VALUE.NOT_SUPPORT;

					// DVD not supported
					m_dicModelCap[MODEL_CAP.MAN_BACK_MEDIA_DVD] = MODEL_CAP_VALUE.NOT_SUPPORT;
					break;
			}
		}
	}
}
