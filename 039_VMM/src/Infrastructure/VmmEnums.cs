using System;
using CommonLib;

namespace VMM
{
    /// <summary>The monitor tile patterns a decoder offers: one bit each in its pattern capability.</summary>
    [Flags]
    public enum AvailableTilePatternDefinition
    {
        RATIO_MONITOR_1x1 = LAYOUT_PATTERN_BIT.SQURE_1X1,
        RATIO_MONITOR_2x2 = LAYOUT_PATTERN_BIT.SQURE_2X2,
        RATIO_MONITOR_3x2 = LAYOUT_PATTERN_BIT.SQURE_3X2,
        RATIO_MONITOR_3x3 = LAYOUT_PATTERN_BIT.SQURE_3X3,
        RATIO_MONITOR_4x3 = LAYOUT_PATTERN_BIT.SQURE_4X3,
        RATIO_MONITOR_4x4 = LAYOUT_PATTERN_BIT.SQURE_4X4,
        RATIO_MONITOR_5x4 = LAYOUT_PATTERN_BIT.SQURE_5X4,
        RATIO_MONITOR_5x5 = LAYOUT_PATTERN_BIT.SQURE_5X5,
        RATIO_MONITOR_6x5 = LAYOUT_PATTERN_BIT.SQURE_6X5,
        RATIO_MONITOR_6x6 = LAYOUT_PATTERN_BIT.SQURE_6X6,
        RATIO_MONITOR_7x7 = LAYOUT_PATTERN_BIT.SQURE_7X7,
        RATIO_MONITOR_8x8 = LAYOUT_PATTERN_BIT.SQURE_8X8,
        RATIO_MONITOR_T6 = LAYOUT_PATTERN_BIT.CUSTOM_T6,
        RATIO_MONITOR_T8 = LAYOUT_PATTERN_BIT.CUSTOM_T8,
        RATIO_MONITOR_T10 = LAYOUT_PATTERN_BIT.CUSTOM_T10,
        RATIO_MONITOR_T10_2 = LAYOUT_PATTERN_BIT.CUSTOM_T10_2,
        RATIO_MONITOR_T12 = LAYOUT_PATTERN_BIT.CUSTOM_T12,
        RATIO_MONITOR_T13 = LAYOUT_PATTERN_BIT.CUSTOM_T13,
        RATIO_MONITOR_T17 = LAYOUT_PATTERN_BIT.CUSTOM_T17,
        RATIO_MONITOR_T21 = LAYOUT_PATTERN_BIT.CUSTOM_T21,
    }

    /// <summary>Camera capability bits the VMM reads.</summary>
    [Flags]
    public enum CAP_CAMERA : long
    {
        CAP_TRANSACTION = 1L << 20,
    }

    [Flags]
    public enum CAM_CAPA : long
    {
        CAM_CAPA_MULTIMON = 1L << 21,
    }

    /// <summary>Event flags of a spot's camera.</summary>
    [Flags]
    public enum SVMEventFlags : uint
    {
        SVME_RECORDER_DUAL_CHECKED = 1u << 31,
    }

    /// <summary>Log types of the video events the spot editors sort.</summary>
    public enum EVENT_TYPE_ID
    {
        SVME_VIDEO_LOSS = LOG_TYPE_BASE.VIDEO_LOSS,
        SVME_DUAL_COV_DETECTION = LOG_TYPE_BASE.DUAL_COV,
    }

    internal static class LOG_TYPE_BASE
    {
        public const int VIDEO_LOSS = 0x7001;
        public const int DUAL_COV = 0x7002;
    }

    public enum SENSOR_TYPE : ulong { EXTERNALSENSOR = 1, AUDIOSENSOR = 2, SOFTEVENT = 3 }
    public enum RELAY_TYPE : ulong { CHANNEL_SW = 1 }
    public enum ERROR_STATUS { ERR_NONE = 0 }

    /// <summary>Sub-types of the events and answers the VMM's own views exchange.</summary>
    public enum SYSTEM_RUNNING_SUB_EVENT_TYPE { NODE_STATUS = 0x6001 }
    public enum SERVER_CFG_SUB_EVENT_TYPE { SESSION_EXPIRED = 0x6101, SESSION_RENEWED = 0x6102 }
    public enum SVM_SUB_EVENT_TYPE { SELECTED_WALLDEVICE = 0x6201 }
    public enum SVM_SUB_REQ_TYPE { ADD_SVM_WALLSPOT = SUB_REQ_TYPE.ADD_SVM_WALLSPOT }
    public enum WALL_SUB_TYPE { SET_WALLINFO = 0x6301 }

    /// <summary>Which monitor layout a view works on: the one shown now.</summary>
    public enum LayoutType { LAYOUT_CURRENT = 0 }

    /// <summary>Checks a new password against the password rules of the user's security level.</summary>
    public static class SecurityManager
    {
        public enum PasswordStrength
        {
            SAFE = 0,
            NOT_SET_SECURITY_LEVEL_VALUE,
            LENGTH_TOO_SHORT,
            CONTAIN_SPACE,
            SEQUENTIAL_COUNT_IN_ALLOWED,
            SEQUENTIAL_USER_ID,
            SAME_MULTIPLE_CHARACTER_COUNT,
            IN_DECIPHER_WORDS,
        }

        public const int MIN_LENGTH = 8;
        public const int MAX_SEQUENTIAL = 3;
        public const int MAX_SAME_CHARACTER = 3;
        private static readonly string[] s_arrEasyWords = { "password", "admin", "qwerty", "asdf", "zxcv", "letmein", "welcome", "root" };

        public static PasswordStrength CheckPasswordStrength(string password)
        {
            if (string.IsNullOrEmpty(password)) return PasswordStrength.NOT_SET_SECURITY_LEVEL_VALUE;
            if (password.Length < MIN_LENGTH) return PasswordStrength.LENGTH_TOO_SHORT;
            if (password.IndexOf(' ') >= 0) return PasswordStrength.CONTAIN_SPACE;

            int nUp = 1, nDown = 1, nSame = 1;
            for (int i = 1; i < password.Length; i++)
            {
                nUp = password[i] == password[i - 1] + 1 ? nUp + 1 : 1;
                nDown = password[i] == password[i - 1] - 1 ? nDown + 1 : 1;
                nSame = password[i] == password[i - 1] ? nSame + 1 : 1;
                if (nUp > MAX_SEQUENTIAL || nDown > MAX_SEQUENTIAL) return PasswordStrength.SEQUENTIAL_COUNT_IN_ALLOWED;
                if (nSame > MAX_SAME_CHARACTER) return PasswordStrength.SAME_MULTIPLE_CHARACTER_COUNT;
            }

            string lower = password.ToLowerInvariant();
            foreach (string word in s_arrEasyWords)
                if (lower.Contains(word)) return PasswordStrength.IN_DECIPHER_WORDS;
            return PasswordStrength.SAFE;
        }
    }
}
