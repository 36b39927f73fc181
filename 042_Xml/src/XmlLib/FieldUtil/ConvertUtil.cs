/*
 * Converts between the XML message classes and the CommonLib control objects, with one static
 * method per direction for each message. Most methods copy fields one by one and cast between
 * unsigned XML numbers and CommonLib enums or signed fields. Time values go through generic
 * helpers that read and write members by string name through FieldInfoUtil, so any time class with
 * matching member names can be converted. Helpers such as ConvFrameRate and ConvCameraUid append
 * arrays to a list the caller supplies, or write lists into arrays that are either sized by the
 * caller or allocated on demand. The class has no fields and every method is static, so calls
 * share no state. A few byte helpers handle 10-byte hex OIDs and a 4-byte little-endian length
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using CommonLib;

namespace XmlLib.FieldUtil
{
    public class ConvertUtil
    {
        public static void ConvGetObjectRes(GetObjectRes source, ref List<BaseObj> result)
        {
            ConvCAMERA_Array(source.CAMERA, ref result);
            ConvVIDEO_Array(source.VIDEO, ref result);
            ConvALARM_IN_Array(source.ALARM_IN, ref result);
            ConvALARM_OUT_Array(source.ALARM_OUT, ref result);
            ConvVIDEO_INFO_Array(source.VIDEO_INFO, ref result);
        }

        private static void ConvALARM_IN_Array(ALARM_IN[] source, ref List<BaseObj> result)
        {
            if (source != null)
            {
                for (int i = 0; i < source.Length; i++)
                {
                    
                }
            }
        }

        private static void ConvALARM_OUT_Array(ALARM_OUT[] source, ref List<BaseObj> result)
        {
            if (source != null)
            {
                for (int i = 0; i < source.Length; i++)
                {
                    
                }
            }
        }

        private static void ConvCAMERA_Array(CAMERA[] source, ref List<BaseObj> result)
        {
            if (source != null)
            {
                for (int i = 0; i < source.Length; i++)
                {
                    
                }
            }
        }

        private static void ConvVIDEO_Array(VIDEO[] source, ref List<BaseObj> result)
        {
            if (source != null)
            {
                for (int i = 0; i < source.Length; i++)
                {
                    
                }
            }
        }

        private static void ConvVIDEO_INFO_Array(VIDEO_INFO[] source, ref List<BaseObj> result)
        {
            if (source != null)
            {
                for (int i = 0; i < source.Length; i++)
                {
                    
                }
            }
        }


        /// <summary>
        /// Builds a SmAssignInfo from an incoming request, copying type, address, port, site UID
        /// and session ID. The overload below shares the name but is not its inverse. It reads only
        /// type, m_strMgOID and result code into a response, so the address, port, site and session
        /// fields never reach the response.
        /// </summary>
        public static CommonLib.Control.SmAssignInfo ConvSmAssignInfo(SmAssignReq smAssignReq)
        {
            
			CommonLib.Control.SmAssignInfo smAssignInfo = new CommonLib.Control.SmAssignInfo();

            smAssignInfo.m_nType = smAssignReq.Type;
            smAssignInfo.m_strAddress = smAssignReq.Address;
            smAssignInfo.m_nPort = smAssignReq.Port;
            smAssignInfo.m_nSiteUID = smAssignReq.SiteUID;
            smAssignInfo.m_strSessID = smAssignReq.SessionID;

			return smAssignInfo;
        }

        public static SmAssignRes ConvSmAssignInfo(CommonLib.Control.SmAssignInfo smAssignInfo)
        {
            SmAssignRes smAssignRes = new SmAssignRes();

            smAssignRes.Type = smAssignInfo.m_nType;
            smAssignRes.OID = smAssignInfo.m_strMgOID;
            smAssignRes.ResCode = smAssignInfo.m_nResCode;

			return smAssignRes;
        }

        /// <summary>
        /// Parses the first 20 characters of oid as ten two-digit hex pairs, one per byte, so
        /// "0AFF…" gives 0x0A, 0xFF and so on. Characters past the twentieth are ignored. A shorter
        /// string makes Substring throw ArgumentOutOfRangeException, and a pair that is not hex
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static byte[] oidArray(string oid)
        {
            byte[] result = new byte[10];
            // Pair i starts at character i*2, so i = 3 reads characters 6 and 7. Base-16 parsing
            // accepts either letter case, so "ff" and "FF" both give 255.
            for (int i = 0 ;i < 10 ;i++)
                result[i] = (byte)Convert.ToInt32( oid.Substring(i*2,2) ,16);  
        
            return result;
        }

        /// <summary>
        /// Inverse of oidArray: writes the first ten bytes as upper-case, zero-padded two-digit
        /// hex, so the result always has 20 characters and {0x0A, 0xFF, …} starts "0AFF". Bytes
        /// past the tenth are ignored, and an array shorter than ten throws
        /// IndexOutOfRangeException. Lower-case input to oidArray comes back upper-case.
        /// </summary>
        public static string oidString(byte[] oid)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0 ;i < 10 ;i++)
                result.AppendFormat ("{0:X2}" ,oid[i]);

            return result.ToString();
        }

        #region 구조체 개별 매핑 함수 - System Time, Daylight

        /// <summary>
        /// Builds a new SYSTEM_TIME from any XML time class by reading yearField through dstField
        /// by name with FieldInfoUtil. That lets one method serve every TIME_START, TIME_END and
        /// EventTime variant without a shared interface. The names are string literals, so a class
        /// that lacks or renames one of them fails only at run time. The year is cast to short and
        /// the other six values to byte.
        /// </summary>
        public static CommonLib.SYSTEM_TIME ConvSystemTime<T>(T src)
        {
            return new CommonLib.SYSTEM_TIME(){
                wYear = (short)FieldInfoUtil.GetValue<T>(src, "yearField"),
                wMonth = (byte)FieldInfoUtil.GetValue<T>(src, "monthField"),
                wDay = (byte)FieldInfoUtil.GetValue<T>(src, "dayField"),
                wHour = (byte)FieldInfoUtil.GetValue<T>(src, "hourField"),
                wMinute = (byte)FieldInfoUtil.GetValue<T>(src, "minuteField"),
                wSecond = (byte)FieldInfoUtil.GetValue<T>(src, "secondField"),
                bDST = (byte)FieldInfoUtil.GetValue<T>(src, "dstField")
            };
        }

        /// <summary>
        /// Copies the seven time members from src into dst by name (yearField to wYear … dstField
        /// to bDST) and returns dst. dst is a by-value parameter, so when X is a value type the
        /// caller's own variable is untouched and only the returned copy holds the writes. Callers
        /// therefore assign the result back, as in mediaReq.m_tStart =
        /// ConvSystemTime(body.TIME_START, mediaReq.m_tStart).
        /// </summary>
        public static X ConvSystemTime<T, X>(T src, X dst)
        {
            FieldInfoUtil.SetValue<T, X>(src, "yearField", ref dst, "wYear");
            FieldInfoUtil.SetValue<T, X>(src, "monthField", ref dst, "wMonth");
            FieldInfoUtil.SetValue<T, X>(src, "dayField", ref dst, "wDay");
            FieldInfoUtil.SetValue<T, X>(src, "hourField", ref dst, "wHour");
            FieldInfoUtil.SetValue<T, X>(src, "minuteField", ref dst, "wMinute");
            FieldInfoUtil.SetValue<T, X>(src, "secondField", ref dst, "wSecond");
            FieldInfoUtil.SetValue<T, X>(src, "dstField", ref dst, "bDST");

            return dst;
        }

        /// <summary>
        /// Reverse of the method above: reads wYear through bDST from src and writes yearField
        /// through dstField on dst. Callers create dst first so there is an object to write into,
        /// and they assign the returned value back for the same value-type reason.
        /// </summary>
        public static X ConvXmlTime<T, X>(T src, X dst) 
        {
            FieldInfoUtil.SetValue<T, X>(src, "wYear", ref dst, "yearField");
            FieldInfoUtil.SetValue<T, X>(src, "wMonth", ref dst, "monthField");
            FieldInfoUtil.SetValue<T, X>(src, "wDay", ref dst, "dayField");
            FieldInfoUtil.SetValue<T, X>(src, "wHour", ref dst, "hourField");
            FieldInfoUtil.SetValue<T, X>(src, "wMinute", ref dst, "minuteField");
            FieldInfoUtil.SetValue<T, X>(src, "wSecond", ref dst, "secondField");
            FieldInfoUtil.SetValue<T, X>(src, "bDST", ref dst, "dstField");

            return dst;
        }

        /// <summary>
        /// Copies Year, Month, Day, Hour, Minute and Second by name from a DateTime into an XML
        /// time object. No DST member is written, so dstField keeps whatever the passed dst held.
        /// Milliseconds are dropped: 14:05:09.750 becomes 14:05:09.
        /// </summary>
        public static X ConvDateTimeToXmlTime<T, X>(T src, X dst)
        {
 		    FieldInfoUtil.SetValue<T, X>(src, "Year", ref dst, "yearField");
            FieldInfoUtil.SetValue<T, X>(src, "Month", ref dst, "monthField");
            FieldInfoUtil.SetValue<T, X>(src, "Day", ref dst, "dayField");
            FieldInfoUtil.SetValue<T, X>(src, "Hour", ref dst, "hourField");
            FieldInfoUtil.SetValue<T, X>(src, "Minute", ref dst, "minuteField");
            FieldInfoUtil.SetValue<T, X>(src, "Second", ref dst, "secondField");

			return dst;
        }

        /// <summary>
        /// Reads the six date and time members of an XML time object, casts each to int and builds
        /// a DateTime of unspecified kind. dstField is not read.
        /// </summary>
        public static DateTime ConvXmlTimeToDateTime<T>(T src)
        {
            int nYear = (int) FieldInfoUtil.GetValue<T>(src, "yearField");
            int nMonth = (int) FieldInfoUtil.GetValue<T>(src, "monthField");
            int nDay = (int)FieldInfoUtil.GetValue<T>(src, "dayField");
            int nHour = (int)FieldInfoUtil.GetValue<T>(src, "hourField");
            int nMinute = (int)FieldInfoUtil.GetValue<T>(src, "minuteField");
            int nSecond = (int)FieldInfoUtil.GetValue<T>(src, "secondField");
            // The DateTime constructor checks the values. A zeroed time (year 0, month 0) or a day
            // past the month's end, such as 31 April, throws ArgumentOutOfRangeException instead
            // of giving a default date.
            return new DateTime(nYear, nMonth, nDay, nHour, nMinute, nSecond);
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SystemTime, StandardDate

        /// <summary>
        /// Copies all eight fields of a STANDARD_DATE, day of week and milliseconds included, into
        /// a SYSTEMTIME. st is passed by ref, so the writes land directly in the caller's storage.
        /// ConvTimeZoneInfo2 uses this to fill timeZone.StandardDate in place.
        /// </summary>
        public static void ConvSystemTime(STANDARD_DATE date, ref CommonLib.TimeZoneInfo2.SYSTEMTIME st)
        {
            st.wDay = date.Day;
            st.wDayOfWeek = date.DayofWeek;
            st.wHour = date.Hour;
            st.wMilliseconds = date.Milliseconds;
            st.wMinute = date.Minute;
            st.wMonth = date.Month;
            st.wSecond = date.Second;
            st.wYear = date.Year;
        }

        /// <summary>
        /// Builds a new STANDARD_DATE from a SystemTimeXml with the same eight fields, the opposite
        /// direction of the method above. It is used when a TimeZoneInfo2 is turned back into a
        /// TZ_INFO.
        /// </summary>
        public static STANDARD_DATE ConvSystemTimetoStandardDate(SystemTimeXml src)
        {
            STANDARD_DATE dst = new STANDARD_DATE();

            dst.Day = src.wDay;
            dst.DayofWeek = src.wDayOfWeek;
            dst.Hour = src.wHour;
            dst.Milliseconds = src.wMilliseconds;
            dst.Minute = src.wMinute;
            dst.Month = src.wMonth;
            dst.Second = src.wSecond;
            dst.Year = src.wYear;

            return dst;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SystemTime, DaylightDate

        /// <summary>
        /// Same eight-field copy as the STANDARD_DATE overload, for the daylight transition date.
        /// Overload resolution picks it by the DAYLIGHT_DATE argument type.
        /// </summary>
        public static void ConvSystemTime(DAYLIGHT_DATE date, ref CommonLib.TimeZoneInfo2.SYSTEMTIME st)
        {
            st.wDay = date.Day;
            st.wDayOfWeek = date.DayofWeek;
            st.wHour = date.Hour;
            st.wMilliseconds = date.Milliseconds;
            st.wMinute = date.Minute;
            st.wMonth = date.Month;
            st.wSecond = date.Second;
            st.wYear = date.Year;
        }

        /// <summary>
        /// Daylight counterpart of ConvSystemTimetoStandardDate; it is fed with
        /// timeInfo.DaylightDate.
        /// </summary>
        public static DAYLIGHT_DATE ConvSystemTimetoDaylightDate(SystemTimeXml src)
        {
            DAYLIGHT_DATE dst = new DAYLIGHT_DATE();

            dst.Day = src.wDay;
            dst.DayofWeek = src.wDayOfWeek;
            dst.Hour = src.wHour;
            dst.Milliseconds = src.wMilliseconds;
            dst.Minute = src.wMinute;
            dst.Month = src.wMonth;
            dst.Second = src.wSecond;
            dst.Year = src.wYear;

            return dst;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - TimeZoneInfo, TzInfo

        /// <summary>
        /// Rebuilds the time zone of tzInfo from an XML TZ_INFO. Bias, names, both transition dates
        /// and their biases go into a fresh TIME_ZONE_INFORMATION, which is handed to
        /// SetTimeZoneInfo in a single call.
        /// </summary>
        public static void ConvTimeZoneInfo2(TZ_INFO tzInfoXml, ref CommonLib.TimeZoneInfo2 tzInfo)
        {
            // A missing TZ_INFO returns at once and leaves tzInfo as it was, instead of resetting
            // it to an empty zone.
            if (tzInfoXml == null)
                return;

            CommonLib.TimeZoneInfo2.TIME_ZONE_INFORMATION timeZone = new CommonLib.TimeZoneInfo2.TIME_ZONE_INFORMATION();
            timeZone.Bias = tzInfoXml.Bias;
            timeZone.StandardName = tzInfoXml.StandardName;
            // The STANDARD_DATE and DAYLIGHT_DATE elements are read without a null check, so the
            // message must carry both.
            ConvSystemTime(tzInfoXml.STANDARD_DATE, ref timeZone.StandardDate);
            timeZone.StandardBias = tzInfoXml.StandardBias;
            timeZone.DaylightName = tzInfoXml.DaylightName;
            ConvSystemTime(tzInfoXml.DAYLIGHT_DATE, ref timeZone.DaylightDate);
            timeZone.DaylightBias = tzInfoXml.DaylightBias;

            // tzInfo is touched only here, after every field is filled, so an exception in the
            // conversions above leaves its previous time zone in place.
            tzInfo.SetTimeZoneInfo(timeZone);
        }

        /// <summary>
        /// Turns a TimeZoneInfo2 into an XML TZ_INFO through the TimeZoneInformationXml view it
        /// returns. Both SystemTimeXml dates are converted with the helpers above.
        /// </summary>
        public static TZ_INFO ConvTimeZoneInfo2(CommonLib.TimeZoneInfo2 src)
        {
            TZ_INFO dst = new TZ_INFO();
            TimeZoneInformationXml timeInfo;

            if (src != null)
                timeInfo = src.GetTimeZoneInfoXml();
            else
            {
                // A null source still yields a complete TZ_INFO. Every numeric field comes from a
                // default TIME_ZONE_INFORMATION and both names are set to empty strings.
                timeInfo = new TimeZoneInformationXml(new CommonLib.TimeZoneInfo2.TIME_ZONE_INFORMATION());
                timeInfo.StandardName = "";
                timeInfo.DaylightName = "";
            }

            dst.Bias = timeInfo.Bias;
            dst.StandardName = timeInfo.StandardName;
            dst.STANDARD_DATE = ConvSystemTimetoStandardDate(timeInfo.StandardDate);
            dst.StandardBias = timeInfo.StandardBias;
            dst.DaylightName = timeInfo.DaylightName;
            dst.DAYLIGHT_DATE = ConvSystemTimetoDaylightDate(timeInfo.DaylightDate);
            dst.DaylightBias = timeInfo.DaylightBias;

            return dst;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - DayNight

        /// <summary>
        /// Maps day/night XML to the control object. Mode is uint in the XML and int in CommonLib,
        /// so the casts in both directions reinterpret the bits. In the default unchecked context,
        /// Mode 4294967295 becomes -1 and turns back into 4294967295, so any value round-trips
        /// unchanged.
        /// </summary>
        public static CommonLib.Control.DayNightCtrl ConvDayNightCtrl(DayNightXml xml)
        {
            CommonLib.Control.DayNightCtrl ctrl = new CommonLib.Control.DayNightCtrl();
            ctrl.m_nMode = (int)xml.Mode;
            ctrl.m_nUID = xml.UID;

            return ctrl;
        }

        public static DayNightXml ConvDayNightCtrl(CommonLib.Control.DayNightCtrl ctrl)
        {
            DayNightXml xml = new DayNightXml();
            xml.Mode = (uint)ctrl.m_nMode;
            xml.UID = ctrl.m_nUID;

            return xml;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - FrameRate, CameraResolution, CodecInfo, VideoSetInfo

        /// <summary>
        /// Appends each entry's FrameRate to the caller's list in array order. The list is not
        /// cleared first, so calling twice doubles the entries; a null array adds nothing.
        /// </summary>
        public static void ConvFrameRate(FRAME_RATE[] frameRateXml, List<ushort> frameRate)
        {
            if (frameRateXml != null)
            {
                for (int i = 0; i < frameRateXml.Length; i++)
                {
                    frameRate.Add(frameRateXml[i].FrameRate);
                }
            }
        }

        /// <summary>
        /// Writes one new FRAME_RATE per list entry into an array the caller has already sized. The
        /// array needs at least frameRate.Count slots or the write throws IndexOutOfRangeException,
        /// and slots past Count keep their old contents. An empty list leaves the array as it was;
        /// ConvCodecInfo allocates exactly Count slots before calling.
        /// </summary>
        public static void ConvFrameRate(List<ushort> frameRate, FRAME_RATE[] frameRateXml)
        {
            if (frameRate.Count > 0)
            {
                for (int i = 0; i < frameRate.Count; i++)
                {
                    frameRateXml[i] = new FRAME_RATE();
                    frameRateXml[i].FrameRate = frameRate[i];
                }
            }
        }

        /// <summary>
        /// Copies width, height, maximum frame rate and the CBR and VBR bitrate limits and
        /// defaults. The overload below assigns the same nine fields back, so a resolution survives
        /// a round trip unchanged.
        /// </summary>
        public static CommonLib.Control.CameraResolution ConvCameraResolution(CAMERA_RESOLUTION cameraResolutionXml)
        {
            CommonLib.Control.CameraResolution cameraResolution = new CommonLib.Control.CameraResolution();

            cameraResolution.m_nWidth = cameraResolutionXml.Width;
            cameraResolution.m_nHeight = cameraResolutionXml.Height;		
            cameraResolution.m_nMaxFramerate = cameraResolutionXml.MaxFramerate;	
            cameraResolution.m_nMinCBRBitrate = cameraResolutionXml.MinCBRBitrate;		
            cameraResolution.m_nMaxCBRBitrate = cameraResolutionXml.MaxCBRBitrate;		
            cameraResolution.m_nMinVBRBitrate = cameraResolutionXml.MinVBRBitrate;
            cameraResolution.m_nMaxVBRBitrate = cameraResolutionXml.MaxVBRBitrate;
            cameraResolution.m_nDefaultCBRBitrate = cameraResolutionXml.DefaultCBRBitrate;
            cameraResolution.m_nDefaultVBRBitrate = cameraResolutionXml.DefaultVBRBitrate;

            return cameraResolution;
        }

        public static CAMERA_RESOLUTION ConvCameraResolution(CommonLib.Control.CameraResolution cameraResolution)
        {
            CAMERA_RESOLUTION cameraResolutionXml = new CAMERA_RESOLUTION();

            cameraResolutionXml.Width = cameraResolution.m_nWidth;
            cameraResolutionXml.Height = cameraResolution.m_nHeight;
            cameraResolutionXml.MaxFramerate = cameraResolution.m_nMaxFramerate;
            cameraResolutionXml.MinCBRBitrate = cameraResolution.m_nMinCBRBitrate;
            cameraResolutionXml.MaxCBRBitrate = cameraResolution.m_nMaxCBRBitrate;
            cameraResolutionXml.MinVBRBitrate = cameraResolution.m_nMinVBRBitrate;
            cameraResolutionXml.MaxVBRBitrate = cameraResolution.m_nMaxVBRBitrate;
            cameraResolutionXml.DefaultCBRBitrate = cameraResolution.m_nDefaultCBRBitrate;
            cameraResolutionXml.DefaultVBRBitrate = cameraResolution.m_nDefaultVBRBitrate;

            return cameraResolutionXml;
        }

        /// <summary>
        /// Appends one converted CameraResolution per XML entry to the caller's list without
        /// clearing it; a null array adds nothing.
        /// </summary>
        public static void ConvCameraResolution(CAMERA_RESOLUTION[] cameraResolutionXml, List<CommonLib.Control.CameraResolution> cameraResolution)
        {
            if (cameraResolutionXml != null)
            {
                for (int i = 0; i < cameraResolutionXml.Length; i++)
                {
                    cameraResolution.Add(ConvCameraResolution(cameraResolutionXml[i]));
                }
            }
        }

        /// <summary>
        /// Fills the caller's array from the list. The loop runs over the array's length and reads
        /// the list at the same index, so the array must be no longer than the list; ConvCodecInfo
        /// makes them equal. An empty list skips the loop entirely.
        /// </summary>
        public static void ConvCameraResolution(List<CommonLib.Control.CameraResolution> cameraResolution, CAMERA_RESOLUTION[] cameraResolutionXml)
        {
            if (cameraResolution.Count > 0)
            {
                for (int i = 0; i < cameraResolutionXml.Length; i++)
                {
                    cameraResolutionXml[i] = ConvCameraResolution(cameraResolution[i]);
                }
            }
        }

        /// <summary>
        /// Converts each CODEC_INFO into a new CodecInfo, nested frame-rate and resolution lists
        /// included, and appends it to the caller's list. A null array leaves the list untouched.
        /// </summary>
        public static void ConvCodecInfo(CODEC_INFO[] codecInfoXml, List<CommonLib.Control.CodecInfo> codecInfo)
        {
            if (codecInfoXml == null)
                return;

            for (int i = 0; i < codecInfoXml.Length; i++)
            {
                CommonLib.Control.CodecInfo newCodecInfo = new CommonLib.Control.CodecInfo();
                newCodecInfo.m_nCodecID = codecInfoXml[i].CodecID;
                // ChangedType, CodecType and BitrateControlValue are plain numeric casts into
                // CommonLib enums. A number with no named member is kept as that number rather
                // than rejected.
                newCodecInfo.m_ChangedType = (CommonLib.VIDEO_CHANGE_TYPE)codecInfoXml[i].ChangedType;
                newCodecInfo.m_CodecType = (CommonLib.CODEC_TYPE)codecInfoXml[i].CodecType;
                newCodecInfo.m_nQualityCount = codecInfoXml[i].QualityCount;
                newCodecInfo.m_nQualityValue = codecInfoXml[i].QualityValue;
                newCodecInfo.m_nCompressCount = codecInfoXml[i].CompressCount;
                newCodecInfo.m_nCompressValue = codecInfoXml[i].CompressValue;
                newCodecInfo.m_nResolutionCount = codecInfoXml[i].ResolutionCount;
                newCodecInfo.m_nResolutionValue = codecInfoXml[i].ResolutionValue;
                newCodecInfo.m_nFrameRateCount = codecInfoXml[i].FrameRateCount;
                newCodecInfo.m_nFrameRateValue = codecInfoXml[i].FrameRateValue;
                // The nested arrays are appended to the lists of the CodecInfo just created, so
                // each codec gets only its own frame rates and resolutions.
                ConvFrameRate(codecInfoXml[i].FRAME_RATE, newCodecInfo.m_lstFrameRateInfo);
                ConvCameraResolution(codecInfoXml[i].CAMERA_RESOLUTION, newCodecInfo.m_lstResolutionInfo);
                newCodecInfo.m_nBitrateControlCount = codecInfoXml[i].BitrateControlCount;
                newCodecInfo.m_BitrateControlValue = (CommonLib.BITRATE_CONTROL_TYPE)codecInfoXml[i].BitrateControlValue;
                newCodecInfo.m_nBitrateValue = codecInfoXml[i].BitrateValue;
                newCodecInfo.m_nGOPSizeMin = codecInfoXml[i].GOPSizeMin;
                newCodecInfo.m_nGOPSizeMax = codecInfoXml[i].GOPSizeMax;
                newCodecInfo.m_nGOPSizeValue = codecInfoXml[i].GOPSizeValue;
                newCodecInfo.m_ProfileMode = codecInfoXml[i].ProfileMode;

                codecInfo.Add(newCodecInfo);
            }
        }

        /// <summary>
        /// Writes codec entries into a caller-sized array. The array's length drives the loop and
        /// the list is read at the same index, so the array must not be longer than the list. Each
        /// slot gets a fresh CODEC_INFO, which replaces any object already there.
        /// </summary>
        public static void ConvCodecInfo(List<CommonLib.Control.CodecInfo> codecInfo, CODEC_INFO[] codecInfoXml)
        {
            if (codecInfo.Count > 0)
            {
                for (int i = 0; i < codecInfoXml.Length; i++)
                {
                    codecInfoXml[i] = new CODEC_INFO();
                    codecInfoXml[i].CodecID = codecInfo[i].m_nCodecID;
                    codecInfoXml[i].ChangedType = (uint)codecInfo[i].m_ChangedType;
                    codecInfoXml[i].CodecType = (uint)codecInfo[i].m_CodecType;
                    codecInfoXml[i].QualityCount = codecInfo[i].m_nQualityCount; 
                    codecInfoXml[i].QualityValue = codecInfo[i].m_nQualityValue;
                    codecInfoXml[i].CompressCount = codecInfo[i].m_nCompressCount;
                    codecInfoXml[i].CompressValue = codecInfo[i].m_nCompressValue;
                    codecInfoXml[i].ResolutionCount = codecInfo[i].m_nResolutionCount;
                    codecInfoXml[i].ResolutionValue = codecInfo[i].m_nResolutionValue;
                    codecInfoXml[i].FrameRateCount = codecInfo[i].m_nFrameRateCount;
                    codecInfoXml[i].FrameRateValue = codecInfo[i].m_nFrameRateValue;
                    // When the fresh CODEC_INFO has no nested arrays yet, they are sized from the
                    // list counts. That meets the size rules of ConvFrameRate and
                    // ConvCameraResolution, and an empty nested list gives an empty array rather
                    // than null.
                    if (codecInfoXml[i].FRAME_RATE == null) codecInfoXml[i].FRAME_RATE = new FRAME_RATE[codecInfo[i].m_lstFrameRateInfo.Count];
                    ConvFrameRate(codecInfo[i].m_lstFrameRateInfo, codecInfoXml[i].FRAME_RATE);
                    if (codecInfoXml[i].CAMERA_RESOLUTION == null) codecInfoXml[i].CAMERA_RESOLUTION = new CAMERA_RESOLUTION[codecInfo[i].m_lstResolutionInfo.Count];
                    ConvCameraResolution(codecInfo[i].m_lstResolutionInfo, codecInfoXml[i].CAMERA_RESOLUTION);	
                    codecInfoXml[i].BitrateControlCount = codecInfo[i].m_nBitrateControlCount;
                    codecInfoXml[i].BitrateControlValue = (ushort)codecInfo[i].m_BitrateControlValue;
                    codecInfoXml[i].BitrateValue = codecInfo[i].m_nBitrateValue;
                    codecInfoXml[i].GOPSizeMin = codecInfo[i].m_nGOPSizeMin;
                    codecInfoXml[i].GOPSizeMax = codecInfo[i].m_nGOPSizeMax;
                    codecInfoXml[i].GOPSizeValue = codecInfo[i].m_nGOPSizeValue;
                    codecInfoXml[i].ProfileMode = codecInfo[i].m_ProfileMode;
                }
            }
        }

        /// <summary>
        /// Maps a VideoSetInfo to VIDEO_SET_INFO. The enum members become uint or ushort, and the
        /// single resolution goes through the CameraResolution converter.
        /// </summary>
        public static VIDEO_SET_INFO ConvVideoSetInfo(CommonLib.Control.VideoSetInfo videoSetInfo)
        {
            VIDEO_SET_INFO videoSetInfoXml = new VIDEO_SET_INFO();

            videoSetInfoXml.UID = videoSetInfo.m_nUID;
            videoSetInfoXml.Profile = videoSetInfo.m_nProfile;
            videoSetInfoXml.ChangedType = (uint)videoSetInfo.m_ChangedType;
            videoSetInfoXml.CodecType = (uint)videoSetInfo.m_CodecType;
            videoSetInfoXml.Quality = videoSetInfo.m_Quality;
            videoSetInfoXml.FrameRate = videoSetInfo.m_FrameRate;
            videoSetInfoXml.CAMERA_RESOLUTION = ConvCameraResolution(videoSetInfo.m_Resolution);
            videoSetInfoXml.BitrateControl = (ushort)videoSetInfo.m_BitrateControl;
            videoSetInfoXml.Bitrate = videoSetInfo.m_Bitrate;
            videoSetInfoXml.GOPSize = videoSetInfo.m_GOPSize;

            return videoSetInfoXml;
        }

        /// <summary>
        /// Inverse of the method above: each numeric code is cast back to its CommonLib enum and
        /// the resolution is converted the other way.
        /// </summary>
        public static CommonLib.Control.VideoSetInfo ConvVideoSetInfo(VIDEO_SET_INFO videoSetInfoXml)
        {
            CommonLib.Control.VideoSetInfo videoSetInfo = new CommonLib.Control.VideoSetInfo();

            videoSetInfo.m_nUID = videoSetInfoXml.UID;
            videoSetInfo.m_nProfile = videoSetInfoXml.Profile;
            videoSetInfo.m_ChangedType = (CommonLib.VIDEO_CHANGE_TYPE)videoSetInfoXml.ChangedType;
            videoSetInfo.m_CodecType = (CommonLib.CODEC_TYPE)videoSetInfoXml.CodecType;
            videoSetInfo.m_Quality = videoSetInfoXml.Quality;
            videoSetInfo.m_FrameRate = videoSetInfoXml.FrameRate;
            videoSetInfo.m_Resolution = ConvCameraResolution(videoSetInfoXml.CAMERA_RESOLUTION);
            videoSetInfo.m_BitrateControl = (CommonLib.BITRATE_CONTROL_TYPE)videoSetInfoXml.BitrateControl;
            videoSetInfo.m_Bitrate = videoSetInfoXml.Bitrate;
            videoSetInfo.m_GOPSize = videoSetInfoXml.GOPSize;

            return videoSetInfo;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - FishEyeSubMenu

        /// <summary>
        /// Copies index, view mode, pan, tilt and zoom. DewarpViewModeType is a uint in the XML and
        /// a DEWARP_VIEWMODE_TYPE in CommonLib, and the overload below casts it back, so numeric
        /// codes round-trip unchanged.
        /// </summary>
        public static CommonLib.Control.FishEyeSubMenu ConvFishEyeSubMenu(FISH_EYE_SUB_MENU body)
        {
            CommonLib.Control.FishEyeSubMenu fishEyeSubMenu = new CommonLib.Control.FishEyeSubMenu();
            
            fishEyeSubMenu.m_nIndex = body.Index;
            fishEyeSubMenu.m_nType = (CommonLib.DEWARP_VIEWMODE_TYPE)body.DewarpViewModeType;
            fishEyeSubMenu.m_fPan = body.Pan;
            fishEyeSubMenu.m_fTilt = body.Tilt;
            fishEyeSubMenu.m_fZoom = body.Zoom;

            return fishEyeSubMenu;
        }

        public static FISH_EYE_SUB_MENU ConvFishEyeSubMenu(CommonLib.Control.FishEyeSubMenu fishEyeSubMenu)
        {
            FISH_EYE_SUB_MENU body = new FISH_EYE_SUB_MENU();

            body.Index = fishEyeSubMenu.m_nIndex;
            body.DewarpViewModeType = (uint)fishEyeSubMenu.m_nType;
            body.Pan = fishEyeSubMenu.m_fPan;
            body.Tilt = fishEyeSubMenu.m_fTilt;
            body.Zoom = fishEyeSubMenu.m_fZoom;

            return body;
        }
        #endregion

        #region 구조체 개별 매핑 함수 - CameraUID, CameraUidDevice

        /// <summary>
        /// Appends each CAMERA_UID's UID to lstCamUid in array order; a null array adds nothing.
        /// </summary>
        public static void ConvCameraUid(CAMERA_UID[] cameraUidXml, List<uint> lstCamUid)
        {
            if (cameraUidXml == null)
                return;

            for (int i = 0; i < cameraUidXml.Length; i++)
            {
                lstCamUid.Add(cameraUidXml[i].UID);
            }
        }

        /// <summary>
        /// Returns the array it filled because it may allocate one: given null and a non-empty
        /// list, it creates an array of list length. Callers must use the return value. An empty
        /// list returns the argument as given, which may be null.
        /// </summary>
        public static CAMERA_UID[] ConvCameraUid(List<uint> lstCamUid, CAMERA_UID[] cameraUidXml)
        {
            if (lstCamUid.Count > 0)
            {
                if (cameraUidXml == null)
                    cameraUidXml = new CAMERA_UID[lstCamUid.Count];

                // The loop runs over the array's length, so a caller-supplied array must not be
                // longer than the list. Every slot is replaced with a new CAMERA_UID.
                for (int i = 0; i < cameraUidXml.Length; i++)
                {
                    cameraUidXml[i] = new CAMERA_UID();
                    cameraUidXml[i].UID = lstCamUid[i];
                }
            }

            return cameraUidXml;
        }

        /// <summary>
        /// Same append as ConvCameraUid, for the CAMERA_UID_DEVICE element type.
        /// </summary>
        public static void ConvCameraUidDevice(CAMERA_UID_DEVICE[] cameraUidDeviceXml, List<uint> lstCamUidDevice)
        {
            if (cameraUidDeviceXml == null)
                return;

            for (int i = 0; i < cameraUidDeviceXml.Length; i++)
            {
                lstCamUidDevice.Add(cameraUidDeviceXml[i].UID);
            }
        }

        /// <summary>
        /// Same allocate-on-null rule as ConvCameraUid: use the returned array, which stays null
        /// when the list is empty and null was passed.
        /// </summary>
        public static CAMERA_UID_DEVICE[] ConvCameraUidDevice(List<uint> lstCamUidDevice, CAMERA_UID_DEVICE[] cameraUidDeviceXml)
        {
            if (lstCamUidDevice.Count > 0)
            {
                if(cameraUidDeviceXml == null)
                    cameraUidDeviceXml = new CAMERA_UID_DEVICE[lstCamUidDevice.Count];

                for (int i = 0; i < cameraUidDeviceXml.Length; i++)
                {
                    cameraUidDeviceXml[i] = new CAMERA_UID_DEVICE();
                    cameraUidDeviceXml[i].UID = lstCamUidDevice[i];
                }
            }

            return cameraUidDeviceXml;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - Login

        /// <summary>
        /// Copies login ID, password, parent session and session type; SessionType becomes a
        /// STREAM_TYPE by numeric cast.
        /// </summary>
        public static CommonLib.Control.LogInMedia ConvLoginMedia(LoginXml body)
        {
            CommonLib.Control.LogInMedia loginMedia = new CommonLib.Control.LogInMedia();

            loginMedia.m_strID = body.ID;
            loginMedia.m_strPassword = body.Password;
            loginMedia.m_nSessType = (CommonLib.STREAM_TYPE)body.SessionType;
            loginMedia.m_nParentSessID = body.ParentSessID;
            // MGOID arrives as text and is turned into the byte field m_btOID by CommUtil, which
            // receives that field by ref.
            CommonLib.CommUtil.ConvertstrOIDTbyteOID(ref loginMedia.m_btOID, body.MGOID);

            return loginMedia;
        }

        public static LoginXml ConvLoginMedia(CommonLib.Control.LogInMedia loginMedia)
        {
            LoginXml body = new LoginXml();

            body.ID = loginMedia.m_strID;
            body.Password = loginMedia.m_strPassword;
            body.SessionType = (uint)loginMedia.m_nSessType;
            body.ParentSessID = loginMedia.m_nParentSessID;
            // mgOID starts empty and is filled through CommUtil's ref parameter before it is
            // stored in the message.
            string mgOID = "";
            CommonLib.CommUtil.ConvertbyteOIDTostrOID(ref mgOID, loginMedia.m_btOID);
            body.MGOID = mgOID;

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - CfgImport

        /// <summary>
        /// Maps a configuration import message. DeviceUID in the XML is m_nUID in CommonLib, and
        /// UnitType and ConfigType are numeric casts to their enums. The export mapping further
        /// down has no ConfigType or NetSetting.
        /// </summary>
        public static CommonLib.Control.CfgImport ConvCfgImport(CfgImportXml cfgImportXml)
        {
            CommonLib.Control.CfgImport cfgImport = new CommonLib.Control.CfgImport();

            cfgImport.m_nParentUID = cfgImportXml.ParentUID;
            cfgImport.m_nUID = cfgImportXml.DeviceUID;
            cfgImport.m_nUnitType = (CommonLib.UNIT_TYPE)cfgImportXml.UnitType;
            cfgImport.m_nConfigType = (CommonLib.CONFIG_TYPE)cfgImportXml.ConfigType;
            cfgImport.m_strFileName = cfgImportXml.FileName;
            cfgImport.m_nFileSize = cfgImportXml.FileSize;
            cfgImport.m_nProgress = cfgImportXml.Progress;
            cfgImport.m_bNetSetting = cfgImportXml.NetSetting;

            return cfgImport;
        }

        /// <summary>
        /// Inverse of the import mapping above, with both enums cast back to uint.
        /// </summary>
        public static CfgImportXml ConvCfgImport(CommonLib.Control.CfgImport cfgImport)
        {
            CfgImportXml cfgImportXml = new CfgImportXml();

            cfgImportXml.ParentUID = cfgImport.m_nParentUID;
            cfgImportXml.DeviceUID = cfgImport.m_nUID;
            cfgImportXml.UnitType = (uint)cfgImport.m_nUnitType;
            cfgImportXml.ConfigType = (uint)cfgImport.m_nConfigType;
            cfgImportXml.FileName = cfgImport.m_strFileName;
            cfgImportXml.FileSize = cfgImport.m_nFileSize;
            cfgImportXml.Progress = cfgImport.m_nProgress;
            cfgImportXml.NetSetting = cfgImport.m_bNetSetting;

            return cfgImportXml;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - CfgExport

        /// <summary>
        /// Export counterpart of ConvCfgImport, with the same DeviceUID to m_nUID pairing and
        /// without config type or network setting.
        /// </summary>
        public static CommonLib.Control.CfgExport ConvCfgExport(CfgExportXml body)
        {
            CommonLib.Control.CfgExport cfgExport = new CommonLib.Control.CfgExport();

            cfgExport.m_nParentUID = body.ParentUID;
            cfgExport.m_nUID = body.DeviceUID;
            cfgExport.m_nUnitType = (CommonLib.UNIT_TYPE)body.UnitType;
            cfgExport.m_strFileName = body.FileName;
            cfgExport.m_nFileSize = body.FileSize;
            cfgExport.m_nProgress = body.Progress;

            return cfgExport;
        }

        /// <summary>
        /// Reverse of the export mapping; UnitType is cast back to uint.
        /// </summary>
        public static CfgExportXml ConvCfgExport(CommonLib.Control.CfgExport  cfgExport)
        {
            CfgExportXml body = new CfgExportXml();

            body.ParentUID = cfgExport.m_nParentUID;
            body.DeviceUID = cfgExport.m_nUID;
            body.UnitType = (uint)cfgExport.m_nUnitType;
            body.FileName = cfgExport.m_strFileName;
            body.FileSize = cfgExport.m_nFileSize;
            body.Progress = cfgExport.m_nProgress;

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SwUpgrade

        /// <summary>
        /// Maps a software upload message to SwUpgrade, IsSendFile flag included. The overload
        /// below copies the same seven fields back, pairing DeviceUID with m_nUID.
        /// </summary>
        public static CommonLib.Control.SwUpgrade ConvSwUpgrade(SwUploadXml swUploadXml)
        {
            CommonLib.Control.SwUpgrade swUpgrade = new CommonLib.Control.SwUpgrade();

            swUpgrade.m_nFileSize = swUploadXml.FileSize;
            swUpgrade.m_nParentUID = swUploadXml.ParentUID;
            swUpgrade.m_nProgress = swUploadXml.Progress;
            swUpgrade.m_nUID = swUploadXml.DeviceUID;
            swUpgrade.m_nUnitType = (CommonLib.UNIT_TYPE)swUploadXml.UnitType;
            swUpgrade.m_strFileName = swUploadXml.FileName;
            swUpgrade.m_bIsSendFile = swUploadXml.IsSendFile;

            return swUpgrade;
        }

        public static SwUploadXml ConvSwUpgrade(CommonLib.Control.SwUpgrade swUpgrade)
        {
            SwUploadXml swUploadXml = new SwUploadXml();

            swUploadXml.FileSize = swUpgrade.m_nFileSize;
            swUploadXml.ParentUID = swUpgrade.m_nParentUID;
            swUploadXml.Progress = swUpgrade.m_nProgress;
            swUploadXml.DeviceUID = swUpgrade.m_nUID;
            swUploadXml.UnitType = (uint)swUpgrade.m_nUnitType;
            swUploadXml.FileName = swUpgrade.m_strFileName;
            swUploadXml.IsSendFile = swUpgrade.m_bIsSendFile;

            return swUploadXml;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SmTestMsg

        /// <summary>
        /// Encodes a length as four bytes in little-endian order whatever the host's byte order:
        /// 300 (0x12C) becomes {0x2C, 0x01, 0x00, 0x00}. BitConverter follows the host, so on a
        /// big-endian machine the bytes are reversed to reach the same order.
        /// </summary>
        public static byte[] GetXmlLength(int nXMLByteLength)
        {
            byte[] bXmlLength = BitConverter.GetBytes(nXMLByteLength);
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bXmlLength);

            return bXmlLength;
        }

        /// <summary>
        /// Decodes the four-byte little-endian length written by the overload above, so {0x2C,
        /// 0x01, 0x00, 0x00} gives 300.
        /// </summary>
        public static int GetXmlLength(byte[] bXmlLength)
        {
            // On a big-endian host the caller's array is reversed in place, so the caller sees its
            // bytes in the new order afterwards; on little-endian hosts it is left as is.
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bXmlLength);

            // Only the first four bytes are read. An array shorter than four throws
            // ArgumentException, and a last byte of 0x80 or more yields a negative length.
            return BitConverter.ToInt32(bXmlLength, 0);
        }

        #endregion

        #region 구조체 개별 매핑 함수 - PosSearchQuery

        /// <summary>
        /// Builds a POS search query message. Identifiers, match flags and search text are copied
        /// directly, and the start and end SYSTEM_TIME values are written by member name into new
        /// XML time objects.
        /// </summary>
        public static PosSearchQueryXml ConvPosSearchQuery(CommonLib.Control.PosSearchQuery posSearch) 
        {
            PosSearchQueryXml body = new PosSearchQueryXml();

            body.ParentUID = posSearch.m_nParentUID;
            body.TrackID = posSearch.m_nTrackID;
            body.DeviceUID = posSearch.m_nUID;
            body.AllMatch = posSearch.m_bAllMatch;
            body.CaseSensitive = posSearch.m_bCaseSensitive;
            body.Text = posSearch.m_strText;
            // Each time object is created before ConvXmlTime writes into it, and the returned
            // object is assigned back so the filled value is the one kept.
            if (body.TIME_END == null) body.TIME_END = new PosSearchQueryXmlTIME_END();
            body.TIME_END = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, PosSearchQueryXmlTIME_END>(posSearch.m_tEndTime, body.TIME_END);
            if (body.TIME_START == null) body.TIME_START = new PosSearchQueryXmlTIME_START();
            body.TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, PosSearchQueryXmlTIME_START>(posSearch.m_tStartTime, body.TIME_START);

            return body;
        }

        /// <summary>
        /// Reverse mapping. ConvSystemTime&lt;T&gt; reads yearField through dstField of each time
        /// element, so TIME_END and TIME_START must both be present.
        /// </summary>
        public static CommonLib.Control.PosSearchQuery ConvPosSearchQuery(PosSearchQueryXml posSearchXml)
        {
            CommonLib.Control.PosSearchQuery posSearch = new CommonLib.Control.PosSearchQuery();

            posSearch.m_nParentUID = posSearchXml.ParentUID;
            posSearch.m_nTrackID = posSearchXml.TrackID;
            posSearch.m_nUID = posSearchXml.DeviceUID;
            posSearch.m_bAllMatch = posSearchXml.AllMatch;
            posSearch.m_bCaseSensitive = posSearchXml.CaseSensitive;
            posSearch.m_strText = posSearchXml.Text;
            posSearch.m_tEndTime = ConvertUtil.ConvSystemTime<PosSearchQueryXmlTIME_END>(posSearchXml.TIME_END);
            posSearch.m_tStartTime = ConvertUtil.ConvSystemTime<PosSearchQueryXmlTIME_START>(posSearchXml.TIME_START);

            return posSearch;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - PosSearchResult

        /// <summary>
        /// Converts one POS result entry: its text, its event time, read by member name, and its
        /// camera UIDs.
        /// </summary>
        public static CommonLib.Control.PosSearchResult.PosInfo ConvPosSearchResultPosInfo(PosInfoXml posInfoXml)
        {
            CommonLib.Control.PosSearchResult.PosInfo posInfo = new CommonLib.Control.PosSearchResult.PosInfo();

            posInfo.m_strText = posInfoXml.strText;
            posInfo.m_tEventTime = ConvertUtil.ConvSystemTime<PosInfoXmlEventTime>(posInfoXml.EventTime);
            if (posInfoXml.LstCamUID != null)
            {
                for (int i = 0; i < posInfoXml.LstCamUID.Length; i++)
                {
                    // A zero UID ends the list: [5, 7, 0, 9] yields cameras 5 and 7 only. Zero
                    // cannot be carried as a camera UID, and anything after it is dropped.
                    if (posInfoXml.LstCamUID[i] == 0)
                        break;
                    posInfo.m_lstCamUID.Add(posInfoXml.LstCamUID[i]);
                }
            }

            return posInfo;
        }

        /// <summary>
        /// Builds a PosInfoXml. The camera array is created only when there is at least one UID, so
        /// an entry with no cameras keeps LstCamUID null. Because the reverse method stops at zero,
        /// a 0 in m_lstCamUID cuts the list short when it is read back.
        /// </summary>
        public static PosInfoXml ConvPosSearchResultPosInfo(CommonLib.Control.PosSearchResult.PosInfo posInfo)
        {
            PosInfoXml posInfoXml = new PosInfoXml();
			for( int i = 0; i < posInfo.m_lstCamUID.Count; i++ ) {
                if (posInfoXml.LstCamUID == null) posInfoXml.LstCamUID = new uint[posInfo.m_lstCamUID.Count]; 
				posInfoXml.LstCamUID[i] = posInfo.m_lstCamUID[i];
			}

            posInfoXml.strText = posInfo.m_strText;
            // EventTime is created before the by-name copy because ConvXmlTime needs an object to
            // write into.
            if (posInfoXml.EventTime == null) posInfoXml.EventTime = new PosInfoXmlEventTime();
            posInfoXml.EventTime = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, PosInfoXmlEventTime>(posInfo.m_tEventTime, posInfoXml.EventTime);

            return posInfoXml;
        }

        /// <summary>
        /// Converts a whole POS search result, turning each PosInfoXml into a PosInfo with the
        /// method above.
        /// </summary>
        public static CommonLib.Control.PosSearchResult ConvPosSearchResult(PosSearchResultXml posSearchResultXml) 
        {
            CommonLib.Control.PosSearchResult posSearchResult = new CommonLib.Control.PosSearchResult();

            // TotalCount is copied as given, not counted from the PosInfoXml entries, so the two
            // numbers may differ.
            posSearchResult.m_nTotalCount = posSearchResultXml.TotalCount;
            if (posSearchResultXml.PosInfoXml != null)
            {
                for (int i = 0; i < posSearchResultXml.PosInfoXml.Length; i++)
                {
                    PosInfoXml posInfoXml = posSearchResultXml.PosInfoXml[i];
                    CommonLib.Control.PosSearchResult.PosInfo posInfo = ConvPosSearchResultPosInfo(posInfoXml);
                    posSearchResult.m_lstPosInfo.Add(posInfo);
                }
            }
            posSearchResult.m_nParentUID = posSearchResultXml.ParentUID;
            posSearchResult.m_nUID = posSearchResultXml.UID;

            return posSearchResult;
        }

        /// <summary>
        /// Reverse mapping. The PosInfoXml array is created inside the loop on the first entry, so
        /// an empty m_lstPosInfo leaves it null rather than empty.
        /// </summary>
        public static PosSearchResultXml ConvPosSearchResult(CommonLib.Control.PosSearchResult posSearchResult)
        {
            PosSearchResultXml posSearchResultXml = new PosSearchResultXml();

			for( int i=0; i< posSearchResult.m_lstPosInfo.Count; i++) {
				PosInfoXml posInfoXml = ConvPosSearchResultPosInfo( posSearchResult.m_lstPosInfo[i]);
                if (posSearchResultXml.PosInfoXml == null ) posSearchResultXml.PosInfoXml = new PosInfoXml[posSearchResult.m_lstPosInfo.Count];
                if (posSearchResultXml.PosInfoXml[i] == null ) posSearchResultXml.PosInfoXml[i] = new PosInfoXml();
                posSearchResultXml.PosInfoXml[i] = posInfoXml;
			}

            posSearchResultXml.ParentUID = posSearchResult.m_nParentUID;
            posSearchResultXml.TotalCount = posSearchResult.m_nTotalCount;
            posSearchResultXml.UID = posSearchResult.m_nUID;

            return posSearchResultXml;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SearchMotion

        /// <summary>
        /// Converts a motion search message: recorded intervals, grid size, identifiers, the
        /// overall time window and the motion grid cells.
        /// </summary>
        public static CommonLib.Control.SearchMotion ConvSearchMotion(SearchMotionXml body) 
        {
            CommonLib.Control.SearchMotion searchMotion = new CommonLib.Control.SearchMotion();

			// Each RecordXml becomes a Record with its own start and end, and both time elements
			// must be present for ConvSystemTime<T> to read them.
			if( body.RecordXml != null ) {
				for(int i=0; i<body.RecordXml.Length; i++) {
					CommonLib.Control.SearchMotion.Record newData = new CommonLib.Control.SearchMotion.Record();
					newData.m_tEnd = ConvertUtil.ConvSystemTime<RecordXmlTIME_END>(body.RecordXml[i].TIME_END);
					newData.m_tStart = ConvertUtil.ConvSystemTime<RecordXmlTIME_START>(body.RecordXml[i].TIME_START);
					searchMotion.m_lstRecData.Add(newData);
				}
			}
            searchMotion.m_nGridColumn = body.GridColumn;
            searchMotion.m_nGridRow = body.GridRow;
            searchMotion.m_nParentUID = body.ParentUID;
            searchMotion.m_nUID = body.DeviceUID;
            searchMotion.m_tEnd = ConvertUtil.ConvSystemTime<SearchMotionXmlTIME_END>(body.TIME_END);
            searchMotion.m_tStart = ConvertUtil.ConvSystemTime<SearchMotionXmlTIME_START>(body.TIME_START);
			// UcGrid is a jagged array of decimal strings, and row i, column j is parsed into
			// m_ucGrid[i, j]. The XML rows and columns must fit the dimensions m_ucGrid already
			// has, or the write throws IndexOutOfRangeException. GetUpperBound(0) on this
			// one-dimensional array is Length − 1, so every row is visited.
			if( body.UcGrid != null ) {
				for( int i = 0; i <= body.UcGrid.GetUpperBound(0); i++ ){
					// Missing rows, or rows without values, are skipped, and their cells keep
					// whatever the new SearchMotion holds.
					if( body.UcGrid[i] == null || body.UcGrid[i].SubArray == null ) continue;
					for( int j = 0; j < body.UcGrid[i].SubArray.Length ; j++ ) {
						string value = body.UcGrid[i].SubArray[j];
						// Convert.ToByte parses the text: "12" gives 12 and a null entry gives 0.
						// "256" throws OverflowException, and text that is not a number throws
						// FormatException.
						searchMotion.m_ucGrid[i,j] = Convert.ToByte(value);
					}
				}
			}

            return searchMotion;
        }

        /// <summary>
        /// Builds a motion search message. Times are written into freshly created XML time objects,
        /// records into an array created on demand, and the two-dimensional m_ucGrid into one
        /// string array per row.
        /// </summary>
        public static SearchMotionXml ConvSearchMotion(CommonLib.Control.SearchMotion searchMotion)
        {
            SearchMotionXml body = new SearchMotionXml();

            body.GridColumn = searchMotion.m_nGridColumn;
            body.GridRow = searchMotion.m_nGridRow;
            body.ParentUID = searchMotion.m_nParentUID;
            body.DeviceUID = searchMotion.m_nUID;
            if (body.TIME_END == null) body.TIME_END = new SearchMotionXmlTIME_END();
            body.TIME_END = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchMotionXmlTIME_END>(searchMotion.m_tEnd, body.TIME_END);
            if (body.TIME_START == null) body.TIME_START = new SearchMotionXmlTIME_START();
            body.TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchMotionXmlTIME_START>(searchMotion.m_tStart, body.TIME_START);

			for( int i = 0; i < searchMotion.m_lstRecData.Count; i++ ) {
				XmlLib.FieldUtil.RecordXml recordXml = new XmlLib.FieldUtil.RecordXml();

				if( recordXml.TIME_END == null ) recordXml.TIME_END = new RecordXmlTIME_END();
				recordXml.TIME_END = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, RecordXmlTIME_END>(searchMotion.m_lstRecData[i].m_tEnd, recordXml.TIME_END);

				if( recordXml.TIME_START == null ) recordXml.TIME_START = new RecordXmlTIME_START();
				recordXml.TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, RecordXmlTIME_START>(searchMotion.m_lstRecData[i].m_tStart, recordXml.TIME_START);

				// RecordXml is allocated at the first record with room for all of them, so a
				// search with no records leaves it null.
				if( body.RecordXml == null ) body.RecordXml = new RecordXml[searchMotion.m_lstRecData.Count];
				if( body.RecordXml[i] == null ) body.RecordXml[i] = new RecordXml();
				body.RecordXml[i] = recordXml;
			}

			// Rows and columns follow m_ucGrid's own bounds plus one, so a 3 by 4 grid gives 3
			// UcGridSub rows of 4 strings each.
			for( int i = 0; i <= searchMotion.m_ucGrid.GetUpperBound(0) ; i++ ){
                XmlLib.FieldUtil.UcGridSub ucSubArr = new UcGridSub();

				for( int j = 0; j <= searchMotion.m_ucGrid.GetUpperBound(1) ; j++ ){
                    if (ucSubArr.SubArray == null) 
                    { 
                        ucSubArr.SubArray = new string [searchMotion.m_ucGrid.GetUpperBound(1)+1]; 
                    }
                    // Each cell is written as its decimal text, so byte 12 becomes "12", which
                    // ConvSearchMotion parses back with Convert.ToByte.
                    ucSubArr.SubArray[j] = Convert.ToString(searchMotion.m_ucGrid[i,j]);
				}
				// With zero rows the outer loop never runs and UcGrid stays null. With zero
				// columns each row's SubArray stays null, which the reverse method skips.
				if( body.UcGrid == null ) {
					body.UcGrid = new UcGridSub[searchMotion.m_ucGrid.GetUpperBound(0)+1];
				}
				body.UcGrid[i] = ucSubArr;
			}

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SearchMotionGrid

        /// <summary>
        /// Grid-only counterpart of ConvSearchMotion. It writes grid size, identifiers and the cell
        /// strings with the same one-row-per-UcGridSub layout and decimal text.
        /// </summary>
        public static SearchMotionGridXml ConvSearchMotionGrid(CommonLib.Control.SearchMotionGrid searchMotionGrid) 
        {
            SearchMotionGridXml body = new SearchMotionGridXml();

            body.GridColumn = searchMotionGrid.m_nGridColumn;
            body.GridRow = searchMotionGrid.m_nGridRow;
            body.ParentUID = searchMotionGrid.m_nParentUID;
            body.DeviceUID = searchMotionGrid.m_nUID;

			for( int i = 0; i <= searchMotionGrid.m_ucGrid.GetUpperBound(0) ; i++ ){
                XmlLib.FieldUtil.UcGridSub ucSubArr = new UcGridSub();

				for( int j = 0; j <= searchMotionGrid.m_ucGrid.GetUpperBound(1) ; j++ ){
                    if (ucSubArr.SubArray == null) 
                    { 
                        ucSubArr.SubArray = new string [searchMotionGrid.m_ucGrid.GetUpperBound(1)+1]; 
                    }
					ucSubArr.SubArray[j] = Convert.ToString(searchMotionGrid.m_ucGrid[i,j]);
				}
				if( body.UcGrid == null ) {
					body.UcGrid = new UcGridSub[searchMotionGrid.m_ucGrid.GetUpperBound(0)+1];
				}
				body.UcGrid[i] = ucSubArr;
			}

            return body;
        }

        /// <summary>
        /// Parses the grid back under the same rules as ConvSearchMotion: null rows are skipped,
        /// cells must fit m_ucGrid's dimensions, and each string must parse as a byte.
        /// </summary>
        public static CommonLib.Control.SearchMotionGrid ConvSearchMotionGrid(SearchMotionGridXml searchMotionXml)
        {
            CommonLib.Control.SearchMotionGrid searchMotionGrid = new CommonLib.Control.SearchMotionGrid();

            searchMotionGrid.m_nGridColumn = searchMotionXml.GridColumn;
            searchMotionGrid.m_nGridRow = searchMotionXml.GridRow;
            searchMotionGrid.m_nParentUID = searchMotionXml.ParentUID;
            searchMotionGrid.m_nUID = searchMotionXml.DeviceUID;

			if( searchMotionXml.UcGrid != null ) {
				for( int i = 0; i <= searchMotionXml.UcGrid.GetUpperBound(0) ; i++ ){
                    if (searchMotionXml.UcGrid[i] == null || searchMotionXml.UcGrid[i].SubArray == null) continue;
					for( int j = 0; j < searchMotionXml.UcGrid[i].SubArray.Length ; j++ ) {
						string value = searchMotionXml.UcGrid[i].SubArray[j];
						searchMotionGrid.m_ucGrid[i,j] = Convert.ToByte(value);
					}
				}
			}
            
            return searchMotionGrid;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - DeviceIpScan

        /// <summary>
        /// Maps an IP scan entry. UnitType in the XML becomes a CHANNEL_TYPE, DeviceUID becomes
        /// m_nUID, and the vendor, model, network and port fields are copied as they stand.
        /// </summary>
        public static CommonLib.Control.DeviceIpScan ConvDeviceIpScan(DeviceIpScanXml body)
        {
            CommonLib.Control.DeviceIpScan deviceIpScan = new CommonLib.Control.DeviceIpScan();

            deviceIpScan.m_nUID = body.DeviceUID;
            deviceIpScan.m_nParentUID = body.ParentUID;
            deviceIpScan.m_nScanWaitTime = body.ScanWaitTime;
            deviceIpScan.m_nMediaServerUID = body.MediaServerUID;
            deviceIpScan.m_strVendorName = body.VendorName;
            deviceIpScan.m_strModelName = body.ModelName;
            deviceIpScan.m_strModelType = body.ModelType;
            deviceIpScan.m_strDeviceName = body.DeviceName;
            deviceIpScan.m_strMACAddress = body.MACAddress;
            deviceIpScan.m_strIPAddress = body.IPAddress;
            deviceIpScan.m_strSubnetMask = body.SubnetMask;
            deviceIpScan.m_strGateway = body.Gateway;
            deviceIpScan.m_nPort = body.Port;
            deviceIpScan.m_nHttpPort = body.HttpPort;
            deviceIpScan.m_bIpInstall = body.IpInstall;
            deviceIpScan.m_nChannelType = (CommonLib.Channels.CHANNEL_TYPE)body.UnitType;
            // ParentOID and OID arrive as text and are turned into their byte fields by CommUtil,
            // each written through a ref parameter.
            CommonLib.CommUtil.ConvertstrOIDTbyteOID(ref deviceIpScan.m_btParentOID, body.ParentOID);
            CommonLib.CommUtil.ConvertstrOIDTbyteOID(ref deviceIpScan.m_btOID, body.OID);
            deviceIpScan.m_strUUID = body.Uuid;

            return deviceIpScan;
        }

        /// <summary>
        /// Reverse mapping. The two OID byte fields are turned back into text through CommUtil's
        /// ref string parameter, each into its own local before it is stored.
        /// </summary>
        public static DeviceIpScanXml ConvDeviceIpScan(CommonLib.Control.DeviceIpScan deviceIpScan)
        {
            DeviceIpScanXml body = new DeviceIpScanXml();

            string mgOid = "";
            string oid = "";

            body.DeviceUID = deviceIpScan.m_nUID;
            body.ParentUID = deviceIpScan.m_nParentUID;
            body.ScanWaitTime = deviceIpScan.m_nScanWaitTime;
            body.MediaServerUID = deviceIpScan.m_nMediaServerUID;
            body.VendorName = deviceIpScan.m_strVendorName;
            body.ModelName = deviceIpScan.m_strModelName;
            body.ModelType = deviceIpScan.m_strModelType;
            body.DeviceName = deviceIpScan.m_strDeviceName;
            body.MACAddress = deviceIpScan.m_strMACAddress;
            body.IPAddress = deviceIpScan.m_strIPAddress;
            body.SubnetMask = deviceIpScan.m_strSubnetMask;
            body.Gateway = deviceIpScan.m_strGateway;
            body.Port = deviceIpScan.m_nPort;
            body.HttpPort = deviceIpScan.m_nHttpPort;
            body.IpInstall = deviceIpScan.m_bIpInstall;
            body.UnitType = (uint)deviceIpScan.m_nChannelType;
            CommonLib.CommUtil.ConvertbyteOIDTostrOID(ref mgOid, deviceIpScan.m_btParentOID);
            body.ParentOID = mgOid;
            CommonLib.CommUtil.ConvertbyteOIDTostrOID(ref oid, deviceIpScan.m_btOID);
            body.OID = oid;
            body.Uuid = deviceIpScan.m_strUUID;

            return body;
        }



        #endregion

        #region 구조체 개별 매핑 함수 - MediaTalkCtrl

        /// <summary>
        /// Maps a talk media control message. Codec and Control are numeric casts to CODEC_TYPE and
        /// MEDIA_CONTROL, and the overload below casts them back to uint.
        /// </summary>
        public static CommonLib.Control.MediaTalkCtrl ConvMediaTalkCtrl(MediaTalkCtrlXml body)
        {
            CommonLib.Control.MediaTalkCtrl mediaTalk = new CommonLib.Control.MediaTalkCtrl();

            mediaTalk.m_nParentUID = body.ParentUID;
            mediaTalk.m_nUID = body.DeviceUID;
            mediaTalk.m_nVideoUID = body.VideoUID;
            mediaTalk.m_nCodec = (CommonLib.CODEC_TYPE)body.Codec;
            mediaTalk.m_nControl = (CommonLib.MEDIA_CONTROL)body.Control;
            mediaTalk.m_nMediaID = body.MediaID;
            mediaTalk.m_nParam = body.Param;

            return mediaTalk;
        }

        public static MediaTalkCtrlXml ConvMediaTalkCtrl(CommonLib.Control.MediaTalkCtrl mediaTalk)
        {
            MediaTalkCtrlXml body = new MediaTalkCtrlXml();

            body.ParentUID = mediaTalk.m_nParentUID;
            body.DeviceUID = mediaTalk.m_nUID;
            body.VideoUID = mediaTalk.m_nVideoUID;
            body.Codec = (uint)mediaTalk.m_nCodec;
            body.Control = (uint)mediaTalk.m_nControl;
            body.MediaID = mediaTalk.m_nMediaID;
            body.Param = mediaTalk.m_nParam;

            return body;
        }

        #endregion


        #region 구조체 개별 매핑 함수 - SYSTEM_TIME

        public static void ConvSystemTime(TIME_START src, CommonLib.SYSTEM_TIME dst)
        {
            dst.wYear = src.Year;
            dst.wMonth = src.Month;
            dst.wDay = src.Day;
            dst.wHour = src.Hour;
            dst.wMinute = src.Minute;
            dst.wSecond = src.Second;
            dst.bDST = src.Dst;

        }

        /// <summary>
        /// Builds an XML TIME_START from a SYSTEM_TIME with all seven fields, DST included.
        /// ConvMediaRequest uses it for the request's start time.
        /// </summary>
        public static TIME_START ConvSystemTimeStart(CommonLib.SYSTEM_TIME src)
        {
            TIME_START dst = new TIME_START();

            dst.Year = src.wYear;
            dst.Month = src.wMonth;
            dst.Day = src.wDay;
            dst.Hour = src.wHour;
            dst.Minute = src.wMinute;
            dst.Second = src.wSecond;
            dst.Dst = src.bDST;

            return dst;
        }

        public static void ConvSystemTime(TIME_END src, CommonLib.SYSTEM_TIME dst)
        {
            dst.wYear = src.Year;
            dst.wMonth = src.Month;
            dst.wDay = src.Day;
            dst.wHour = src.Hour;
            dst.wMinute = src.Minute;
            dst.wSecond = src.Second;
            dst.bDST = src.Dst;
        }

        /// <summary>
        /// End-time counterpart of ConvSystemTimeStart, used for the request's TIME_END.
        /// </summary>
        public static TIME_END ConvSystemTimeEnd(CommonLib.SYSTEM_TIME src)
        {
            TIME_END dst = new TIME_END();

            dst.Year = src.wYear;
            dst.Month = src.wMonth;
            dst.Day = src.wDay;
            dst.Hour = src.wHour;
            dst.Minute = src.wMinute;
            dst.Second = src.wSecond;
            dst.Dst = src.bDST;

            return dst;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - MediaRequest

        /// <summary>
        /// Maps a media request to MediaReq. Start and end are copied by member name into the new
        /// object's existing m_tStart and m_tEnd, and the returned values are assigned back.
        /// </summary>
        public static CommonLib.Control.MediaReq ConvMediaRequest(MediaRequest body)
        {
            CommonLib.Control.MediaReq mediaReq = new CommonLib.Control.MediaReq();

            mediaReq.m_nUID = body.CamUID;
            mediaReq.m_nVideoUID = body.VideoUID;
            mediaReq.m_nMediaID = body.MediaID;
            mediaReq.m_nStreamType = (CommonLib.STREAM_TYPE)body.StreamType;
            mediaReq.m_tStart = ConvertUtil.ConvSystemTime<TIME_START, CommonLib.SYSTEM_TIME>(body.TIME_START, mediaReq.m_tStart);
            mediaReq.m_tEnd = ConvertUtil.ConvSystemTime<TIME_END, CommonLib.SYSTEM_TIME>(body.TIME_END, mediaReq.m_tEnd);
            mediaReq.m_nTrackID = body.TrackID;
            mediaReq.m_bPause = body.Pause;
            mediaReq.m_bMulticast = body.Multicast;
            mediaReq.m_strMulticastIP = body.MulticastIP;
            mediaReq.m_nMulticastPort = body.MulticastPort;
            mediaReq.m_nMulticastPort2 = body.MulticastPort2;

            return mediaReq;
        }

        /// <summary>
        /// Builds a media request for a given request type. MediaID is 0 for MEDIA_FILE_INFO_NTY
        /// and otherwise comes from m_nAgentMID, while the overload without a request type sends
        /// m_nMediaID. The same MediaReq can therefore produce different MediaID values depending
        /// on which overload is called.
        /// </summary>
        public static MediaRequest ConvMediaRequest(CommonLib.REQ_TYPE reqType, CommonLib.Control.MediaReq mediaReq)
        {
            MediaRequest body = new MediaRequest();

            body.CamUID = mediaReq.m_nUID;
            body.VideoUID = mediaReq.m_nVideoUID;
            body.MediaID = reqType == CommonLib.REQ_TYPE.MEDIA_FILE_INFO_NTY ? 0 : mediaReq.m_nAgentMID;
            body.StreamType = (uint)mediaReq.m_nStreamType;
            body.TIME_START = ConvertUtil.ConvSystemTimeStart(mediaReq.m_tStart);
            body.TIME_END = ConvertUtil.ConvSystemTimeEnd(mediaReq.m_tEnd);
            body.TrackID = mediaReq.m_nTrackID;
            body.Pause = mediaReq.m_bPause;
            body.Multicast = mediaReq.m_bMulticast;
            body.MulticastIP = mediaReq.m_strMulticastIP;
            body.MulticastPort = mediaReq.m_nMulticastPort;
            body.MulticastPort2 = mediaReq.m_nMulticastPort2;

            return body;
        }

        /// <summary>
        /// Same mapping as the overload above except that MediaID comes from m_nMediaID for every
        /// request.
        /// </summary>
        public static MediaRequest ConvMediaRequest(CommonLib.Control.MediaReq mediaReq)
        {
            MediaRequest body = new MediaRequest();

            body.CamUID = mediaReq.m_nUID;
            body.VideoUID = mediaReq.m_nVideoUID;
            body.MediaID = mediaReq.m_nMediaID;
            body.StreamType = (uint)mediaReq.m_nStreamType;
            body.TIME_START = ConvertUtil.ConvSystemTimeStart(mediaReq.m_tStart);
            body.TIME_END = ConvertUtil.ConvSystemTimeEnd(mediaReq.m_tEnd);
            body.TrackID = mediaReq.m_nTrackID;
            body.Pause = mediaReq.m_bPause;
            body.Multicast = mediaReq.m_bMulticast;
            body.MulticastIP = mediaReq.m_strMulticastIP;
            body.MulticastPort = mediaReq.m_nMulticastPort;
            body.MulticastPort2 = mediaReq.m_nMulticastPort2;

            return body;
        }

        /// <summary>
        /// Maps a media control message. Only a start time is carried, read from TIME_START by
        /// member name, and Control and StreamType become enums by cast.
        /// </summary>
        public static CommonLib.Control.MediaCtrl ConvMediaCtrl(MediaControlXml body)
        {
            CommonLib.Control.MediaCtrl mediactrl = new CommonLib.Control.MediaCtrl();
            mediactrl.m_nUID = body.CamUID;
            mediactrl.m_nVideoUID = body.VideoUID;
            mediactrl.m_nMediaID = body.MediaID;
            mediactrl.m_nControl = (CommonLib.MEDIA_CONTROL)body.Control;
            mediactrl.m_nSpeed = body.Speed;
            mediactrl.m_tStart = ConvertUtil.ConvSystemTime<MediaControlXmlTIME_START>(body.TIME_START);
            mediactrl.m_nTrackID = body.TrackID;
            mediactrl.m_nStreamType = (CommonLib.STREAM_TYPE)body.StreamType;
            mediactrl.m_nParentUID = body.ParentUID;

            return mediactrl;
        }

        /// <summary>
        /// Reverse mapping. Control is cast to int here rather than to uint as in most other
        /// messages.
        /// </summary>
        public static MediaControlXml ConvMediaCtrl(CommonLib.Control.MediaCtrl mediactrl)
        {
            MediaControlXml body = new MediaControlXml();

            body.CamUID = mediactrl.m_nUID;
            body.VideoUID = mediactrl.m_nVideoUID;
            body.MediaID = mediactrl.m_nMediaID;
            body.Control = (int)mediactrl.m_nControl;
            body.Speed = mediactrl.m_nSpeed;
            // TIME_START is created just before the by-name copy writes into it.
            body.TIME_START = new MediaControlXmlTIME_START();
            body.TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, MediaControlXmlTIME_START>(mediactrl.m_tStart, body.TIME_START);
            body.TrackID = mediactrl.m_nTrackID;
            body.StreamType = (uint)mediactrl.m_nStreamType;
            body.ParentUID = mediactrl.m_nParentUID;

            return body;
        }

        /// <summary>
        /// Copies camera UID, video UID, media ID, multicast IP and both ports. The overload below
        /// is the field-for-field inverse.
        /// </summary>
        public static MulticastInfoXml ConvMulticastInfo(CommonLib.Control.MulticastInfo info)
        {
            MulticastInfoXml body = new MulticastInfoXml();

            body.CamUID = info.m_nUID;
            body.VideoUID = info.m_nVideoUID;
            body.MediaID = info.m_nMediaID;
            body.MulticastIP = info.m_strMulticastIP;
            body.MulticastPort = info.m_nMulticastPort;
            body.MulticastPort2 = info.m_nMulticastPort2;

            return body;
        }

        public static CommonLib.Control.MulticastInfo ConvMulticastInfo(MulticastInfoXml infoXml)
        {
            CommonLib.Control.MulticastInfo info = new CommonLib.Control.MulticastInfo();

            info.m_nUID = infoXml.CamUID;
            info.m_nVideoUID = infoXml.VideoUID;
            info.m_nMediaID = infoXml.MediaID;
            info.m_strMulticastIP = infoXml.MulticastIP;
            info.m_nMulticastPort = infoXml.MulticastPort;
            info.m_nMulticastPort2 = infoXml.MulticastPort2;

            return info;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SearchAuthority

        /// <summary>
        /// SearchAuthorityRequestXml => CommonLib.Control.SearchAuthority
        /// </summary>
        public static CommonLib.Control.SearchAuthority ConvSearchAuthority(SearchAuthorityRequestXml body)
        {
            // DeviceUID maps to m_nUID; CnxID2 and Authority2 are copied as they stand, and the
            // overload below reverses the same four fields.
            CommonLib.Control.SearchAuthority auth = new CommonLib.Control.SearchAuthority();

            auth.m_nUID = body.DeviceUID;
            auth.m_nParentUID = body.ParentUID;
            auth.m_nCnxID2 = body.CnxID2;
            auth.m_bAuthority2 = body.Authority2;

            return auth;
        }

        /// <summary>
        /// CommonLib.Control.SearchAuthority => SearchAuthorityRequestXml
        /// </summary>
        public static SearchAuthorityRequestXml ConvSearchAuthority(CommonLib.Control.SearchAuthority auth)
        {
            SearchAuthorityRequestXml body = new SearchAuthorityRequestXml();

            body.DeviceUID = auth.m_nUID;
            body.ParentUID = auth.m_nParentUID;
            body.CnxID2 = auth.m_nCnxID2;
            body.Authority2= auth.m_bAuthority2;

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SearchTime

        /// <summary>
        /// SearchRequest => CommonLib.Control.SearchTime
        /// </summary>
        public static CommonLib.Control.SearchTime ConvSearchTime(SearchRequestXml body)
        {
            CommonLib.Control.SearchTime search = new CommonLib.Control.SearchTime();

            search.m_nUID = body.DeviceUID;
            // The CAMERA_UID array is read without a null check, so the message must carry it,
            // even if empty. Each entry's UID is appended to m_lstCamUID.
            for (int i = 0; i < body.CAMERA_UID.Length; i++)
            {
                search.m_lstCamUID.Add(body.CAMERA_UID[i].UID);
            }
            search.m_nStreamType = (CommonLib.STREAM_TYPE)body.StreamType;
            search.m_nRecType = (CommonLib.RECORD_TYPE)body.RecType;
            search.m_nIVEvtType = (CommonLib.IV_EVENT_TYPE)body.IVEvtType;
            // Start and end are copied by member name into the new object's own m_tStart and
            // m_tEnd, and the returned values replace them.
            search.m_tStart = ConvertUtil.ConvSystemTime<SearchRequestXmlTIME_START, CommonLib.SYSTEM_TIME>(body.TIME_START, search.m_tStart);
            search.m_tEnd = ConvertUtil.ConvSystemTime<SearchRequestXmlTIME_END, CommonLib.SYSTEM_TIME>(body.TIME_END, search.m_tEnd);
            search.m_nTrackID = body.TrackID;

            return search;
        }

        /// <summary>
        /// CommonLib.Control.SearchTime => SearchRequest
        /// </summary>
        public static SearchRequestXml ConvSearchCalendar(CommonLib.Control.SearchTime search)
        {
            // Builds a calendar search request: camera UIDs, stream and record filters, the time
            // window, track ID and one CALENDAR entry per element of m_aCalendar.
            SearchRequestXml body = new SearchRequestXml();

            body.DeviceUID = search.m_nUID;

            body.CAMERA_UID = new SearchRequestXmlCAMERA_UID[search.m_lstCamUID.Count];
            // m_aCalendar is read for its length, so it must be non-null. An empty one gives an
            // empty CALENDAR array rather than null.
            body.CALENDAR = new SearchRequestXmlCALENDAR[search.m_aCalendar.Length];
            for (int i = 0; i < body.CAMERA_UID.Length; i++)
            {
                body.CAMERA_UID[i] = new SearchRequestXmlCAMERA_UID();
                body.CAMERA_UID[i].UID = search.m_lstCamUID[i];
            }

            body.StreamType = (uint)search.m_nStreamType;
            body.RecType = (uint)search.m_nRecType;
            body.IVEvtType = (uint)search.m_nIVEvtType;
            body.TIME_START = new SearchRequestXmlTIME_START();
            body.TIME_END = new SearchRequestXmlTIME_END();
            body.TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchRequestXmlTIME_START>(search.m_tStart, body.TIME_START);
            body.TIME_END = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchRequestXmlTIME_END>(search.m_tEnd, body.TIME_END);
            body.TrackID = search.m_nTrackID;

            for (int i = 0; i < body.CALENDAR.Length ; i++)
            {
                body.CALENDAR[i] = new SearchRequestXmlCALENDAR();
                body.CALENDAR[i].Day = search.m_aCalendar[i];
            }

            return body;
        }

        /// <summary>
        /// CommonLib.Control.SearchTime => SearchRequest
        /// </summary>
        public static SearchRequestXml ConvSearchTimerecord(CommonLib.Control.SearchTime search)
        {
            // Builds a time-record search request with the same header fields as
            // ConvSearchCalendar, followed by one TIME_RECORD per entry in m_lstRecData instead of
            // calendar days.
            SearchRequestXml body = new SearchRequestXml();

            body.DeviceUID = search.m_nUID;
            body.CAMERA_UID = new SearchRequestXmlCAMERA_UID[search.m_lstCamUID.Count];
            body.TIME_RECORD = new SearchRequestXmlTIME_RECORD[search.m_lstRecData.Count];
            for (int i = 0; i < body.CAMERA_UID.Length; i++)
            {
                body.CAMERA_UID[i] = new SearchRequestXmlCAMERA_UID();
                body.CAMERA_UID[i].UID = search.m_lstCamUID[i];
            }

            body.StreamType = (uint)search.m_nStreamType;
            body.RecType = (uint)search.m_nRecType;
            body.IVEvtType = (uint)search.m_nIVEvtType;
            body.TIME_START = new SearchRequestXmlTIME_START();
            body.TIME_END = new SearchRequestXmlTIME_END();
            body.TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchRequestXmlTIME_START>(search.m_tStart, body.TIME_START);
            body.TIME_END = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchRequestXmlTIME_END>(search.m_tEnd, body.TIME_END);
            body.TrackID = search.m_nTrackID;

            // Each record carries its own camera UID, filters, track and time window. Its two time
            // objects are created before the by-name copy fills them.
            for (int i = 0; i < body.TIME_RECORD.Length; i++)
            {
                CommonLib.Control.SearchTime.Record rec = search.m_lstRecData[i];

                body.TIME_RECORD[i] = new SearchRequestXmlTIME_RECORD();
                body.TIME_RECORD[i].CamUID = rec.m_nCamUID;
                body.TIME_RECORD[i].RecType = (uint)rec.m_nRecType;
                body.TIME_RECORD[i].IVEvtType = (uint)rec.m_nIVEvtType;
                body.TIME_RECORD[i].TIME_START = new SearchRequestXmlTIME_RECORDTIME_START();
                body.TIME_RECORD[i].TIME_END = new SearchRequestXmlTIME_RECORDTIME_END();
                body.TIME_RECORD[i].TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchRequestXmlTIME_RECORDTIME_START>(rec.m_tStart, body.TIME_RECORD[i].TIME_START);
                body.TIME_RECORD[i].TIME_END = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchRequestXmlTIME_RECORDTIME_END>(rec.m_tEnd, body.TIME_RECORD[i].TIME_END);
                body.TIME_RECORD[i].TrackID = rec.m_nTrackID;
            }

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SearchOverlapTrack

        /// <summary>
        /// SearchOverlapTrackRequestXml => CommonLib.Control.SearchOverlapTrack
        /// </summary>
        public static CommonLib.Control.SearchOverlapTrack ConvSearchOverlapTrack(SearchOverlapTrackRequestXml body)
        {
            // Only DeviceUID and the time window are read; TRACK_ID entries in the message are not
            // carried into SearchOverlapTrack.
            CommonLib.Control.SearchOverlapTrack search = new CommonLib.Control.SearchOverlapTrack();

            search.m_nUID = body.DeviceUID;
            search.m_tStart = ConvertUtil.ConvSystemTime<SearchOverlapTrackRequestXmlTIME_START, CommonLib.SYSTEM_TIME>(body.TIME_START, search.m_tStart);
            search.m_tEnd = ConvertUtil.ConvSystemTime<SearchOverlapTrackRequestXmlTIME_END, CommonLib.SYSTEM_TIME>(body.TIME_END, search.m_tEnd);

            return search;
        }

        /// <summary>
        /// CommonLib.Control.SearchOverlapTrack => SearchOverlapTrackRequestXml
        /// </summary>
        public static SearchOverlapTrackRequestXml ConvSearchOverlapTrack(CommonLib.Control.SearchOverlapTrack search)
        {
            SearchOverlapTrackRequestXml body = new SearchOverlapTrackRequestXml();

            // TRACK_ID is sized from m_lstTrackID, so the message lists every track ID in order,
            // and an empty list gives an empty array.
            body.TRACK_ID = new SearchOverlapTrackRequestXmlTRACK_ID[search.m_lstTrackID.Count];

            body.DeviceUID = search.m_nUID;
            body.TIME_START = new SearchOverlapTrackRequestXmlTIME_START();
            body.TIME_END = new SearchOverlapTrackRequestXmlTIME_END();
            body.TIME_START = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchOverlapTrackRequestXmlTIME_START>(search.m_tStart, body.TIME_START);
            body.TIME_END = ConvertUtil.ConvXmlTime<CommonLib.SYSTEM_TIME, SearchOverlapTrackRequestXmlTIME_END>(search.m_tEnd, body.TIME_END);

            for (int i = 0; i < body.TRACK_ID.Length; i++)
            {
                body.TRACK_ID[i] = new SearchOverlapTrackRequestXmlTRACK_ID();
                body.TRACK_ID[i].ID = search.m_lstTrackID[i];
            }

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - PtzControlRequest

        /// <summary>
        /// Maps a PTZ control request. Command and action become PTZ_COMMAND and PTZ_ACTION by
        /// cast, coordinates, history, speed and pan/tilt/zoom are copied, and each LIST_ITEM
        /// becomes a ListItem appended to m_lstItem. Session IDs in the message are not read.
        /// </summary>
        public static CommonLib.Control.PtzCtrl ConvPtzControl(PtzControlRequestXml body)
        {
            CommonLib.Control.PtzCtrl ptzctrl = new CommonLib.Control.PtzCtrl();

            ptzctrl.m_nUID = body.DeviceUID;
            ptzctrl.m_nCommand = (CommonLib.PTZ_COMMAND)body.Command;
            ptzctrl.m_nAction = (CommonLib.PTZ_ACTION)body.Action;
            ptzctrl.m_nX1 = body.X1;
            ptzctrl.m_nY1 = body.Y1;
            ptzctrl.m_nX2 = body.X2;
            ptzctrl.m_nY2 = body.Y2;
            ptzctrl.m_nHistory = body.History;
            ptzctrl.m_nSpeed = body.Speed;

            if (body.LIST_ITEM != null)
            { 
                for(int  i= 0; i <body.LIST_ITEM.Length; i++)
                {
                    CommonLib.Control.PtzCtrl.ListItem item = new CommonLib.Control.PtzCtrl.ListItem();
                    item.m_nIndex = body.LIST_ITEM[i].Index;
                    item.m_strName = body.LIST_ITEM[i].Name;
                    ptzctrl.m_lstItem.Add(item);                
                }
            }

            ptzctrl.m_fPan = body.Pan;
            ptzctrl.m_fTilt = body.Tilt;
            ptzctrl.m_fZoom = body.Zoom;

            return ptzctrl;
        }

        /// <summary>
        /// CommonLib.Control.PtzCtrl => PtzControlRequestXml
        /// </summary>
        public static PtzControlRequestXml ConvPtzControl(CommonLib.Control.PtzCtrl ptzctrl)
        {
            PtzControlRequestXml body = new PtzControlRequestXml();
            // LIST_ITEM is allocated up front with one slot per item, so an empty item list still
            // gives an empty array. LIST_SESSIONID below is created only when there is a session
            // ID and otherwise stays null.
            body.LIST_ITEM = new PtzControlRequestXmlLIST_ITEM[ptzctrl.m_lstItem.Count];

            body.DeviceUID = ptzctrl.m_nUID;
            body.Command = (uint)ptzctrl.m_nCommand;
            body.Action = (uint)ptzctrl.m_nAction;
            body.X1 = ptzctrl.m_nX1;
            body.Y1 = ptzctrl.m_nY1;
            body.X2 = ptzctrl.m_nX2;
            body.Y2 = ptzctrl.m_nY2;
            body.History = ptzctrl.m_nHistory;
            body.Speed = ptzctrl.m_nSpeed;

            for (int i = 0; i < ptzctrl.m_lstItem.Count; i++)
            {
                if (body.LIST_ITEM == null) body.LIST_ITEM = new PtzControlRequestXmlLIST_ITEM[ptzctrl.m_lstItem.Count];
 			    PtzControlRequestXmlLIST_ITEM item = new PtzControlRequestXmlLIST_ITEM();
                item.Index = ptzctrl.m_lstItem[i].m_nIndex;
                item.Name = ptzctrl.m_lstItem[i].m_strName;
                if (body.LIST_ITEM[i] == null) body.LIST_ITEM[i] = new PtzControlRequestXmlLIST_ITEM();
                body.LIST_ITEM[i] = item;
            }

            body.Pan = ptzctrl.m_fPan;
            body.Tilt = ptzctrl.m_fTilt;
            body.Zoom = ptzctrl.m_fZoom;

            // Each session ID gets its own LIST_SESSIONID element, created on demand before its
            // SessionID is set.
            for (int i = 0; i < ptzctrl.m_lstSessID.Count; i++)
            {
                if (body.LIST_SESSIONID == null) body.LIST_SESSIONID = new PtzControlRequestXmlLIST_SESSIONID[ptzctrl.m_lstSessID.Count];
                if (body.LIST_SESSIONID[i] == null) body.LIST_SESSIONID[i] = new PtzControlRequestXmlLIST_SESSIONID();
                body.LIST_SESSIONID[i].SessionID = ptzctrl.m_lstSessID[i];
            }

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - IVRuleInfo

        /// <summary>
        /// Builds an IVRuleInfoXml from IVRuleInfo: size filters, the full-view rule, area and line
        /// rules with their points, sensitivity and flags. Collections are allocated on first use,
        /// so an empty source collection leaves the XML member null, while FullObj and Sensitivity
        /// are always created.
        /// </summary>
        public static IVRuleInfoXml ConvIVRuleInfo(CommonLib.Control.IVRuleInfo info)
        {
            IVRuleInfoXml infoXml = new IVRuleInfoXml();
                    
            infoXml.Activated = info.m_bActivated;
            
            // m_arrSizeObj is checked for null before its length is read. The XML array is created
            // on the first element with the same length, and each slot is filled in place.
            if (info.m_arrSizeObj != null)
            {
                for (int i = 0; i < info.m_arrSizeObj.Length; i++)
                {
                    if (infoXml.ArrSizeObj == null) infoXml.ArrSizeObj = new RuleSizeObjectXml[info.m_arrSizeObj.Length];
                    if (infoXml.ArrSizeObj[i] == null) infoXml.ArrSizeObj[i] = new RuleSizeObjectXml();
                    infoXml.ArrSizeObj[i].BlobHeight = info.m_arrSizeObj[i].m_nBlobHeight;
                    infoXml.ArrSizeObj[i].BlobWidth = info.m_arrSizeObj[i].m_nBlobWidth;
                    infoXml.ArrSizeObj[i].Enable = info.m_arrSizeObj[i].m_bEnable;
                    infoXml.ArrSizeObj[i].SizeFilterType = info.m_arrSizeObj[i].m_nSizeFilterType;
                    infoXml.ArrSizeObj[i].Type = (uint)info.m_arrSizeObj[i].m_nType;
                }
            }

            infoXml.Command = info.m_nCommand;
            
            if (infoXml.FullObj == null) infoXml.FullObj = new IVRuleInfoXmlFullObj();
            if (infoXml.FullObj.RuleFullObjectXml == null) infoXml.FullObj.RuleFullObjectXml = new RuleFullObjectXml();
            infoXml.FullObj.RuleFullObjectXml.DetectRule = (uint)info.m_FullObj.m_DetectRule;
            infoXml.FullObj.RuleFullObjectXml.Enable = info.m_FullObj.m_bEnable;
            infoXml.FullObj.RuleFullObjectXml.Type = (uint)info.m_FullObj.m_nType;
                        
            infoXml.FullViewSet = info.m_bFullViewSet;

            // Area and line rules share RuleObjectXml. Each one copies detect rule, enable flag,
            // ID, polygon value and type, plus its points in order.
            for (int i = 0; i < info.m_lstAreaObj.Count; i++)
            {
                if (infoXml.ListAreaObj == null) infoXml.ListAreaObj = new RuleObjectXml[info.m_lstAreaObj.Count];
                if (infoXml.ListAreaObj[i] == null) infoXml.ListAreaObj[i] = new RuleObjectXml();
                infoXml.ListAreaObj[i].DetectRule = (uint)info.m_lstAreaObj[i].m_DetectRule;
                infoXml.ListAreaObj[i].Enable = info.m_lstAreaObj[i].m_bEnable;
                infoXml.ListAreaObj[i].ID = info.m_lstAreaObj[i].m_nID;
                // The point array is created at the first point with room for all of them, so a
                // rule without points keeps PointXml null.
                for (int j = 0; j < info.m_lstAreaObj[i].m_lstPoint.Count; j++)
                {
                    if (infoXml.ListAreaObj[i].PointXml == null) infoXml.ListAreaObj[i].PointXml = new PointXml[info.m_lstAreaObj[i].m_lstPoint.Count];
                    if (infoXml.ListAreaObj[i].PointXml[j] == null) infoXml.ListAreaObj[i].PointXml[j] = new PointXml();
                    infoXml.ListAreaObj[i].PointXml[j].nX = info.m_lstAreaObj[i].m_lstPoint[j].m_nX;
                    infoXml.ListAreaObj[i].PointXml[j].nY = info.m_lstAreaObj[i].m_lstPoint[j].m_nY;
                }
                infoXml.ListAreaObj[i].Polygon = info.m_lstAreaObj[i].m_nPolygon;
                infoXml.ListAreaObj[i].Type = (uint)info.m_lstAreaObj[i].m_nType;
            }

            for (int i = 0; i < info.m_lstLineObj.Count; i++)
            {
                if (infoXml.ListLineObj == null) infoXml.ListLineObj = new RuleObjectXml[info.m_lstLineObj.Count];
                if (infoXml.ListLineObj[i] == null) infoXml.ListLineObj[i] = new RuleObjectXml();
                infoXml.ListLineObj[i].DetectRule = (uint)info.m_lstLineObj[i].m_DetectRule;
                infoXml.ListLineObj[i].Enable = info.m_lstLineObj[i].m_bEnable;
                infoXml.ListLineObj[i].ID = info.m_lstLineObj[i].m_nID;
                for (int j = 0; j < info.m_lstLineObj[i].m_lstPoint.Count; j++)
                {
                    if (infoXml.ListLineObj[i].PointXml == null) infoXml.ListLineObj[i].PointXml = new PointXml[info.m_lstLineObj[i].m_lstPoint.Count];
                    if (infoXml.ListLineObj[i].PointXml[j] == null) infoXml.ListLineObj[i].PointXml[j] = new PointXml();
                    infoXml.ListLineObj[i].PointXml[j].nX = info.m_lstLineObj[i].m_lstPoint[j].m_nX;
                    infoXml.ListLineObj[i].PointXml[j].nY = info.m_lstLineObj[i].m_lstPoint[j].m_nY;
                }
                infoXml.ListLineObj[i].Polygon = info.m_lstLineObj[i].m_nPolygon;
                infoXml.ListLineObj[i].Type = (uint)info.m_lstLineObj[i].m_nType;
            }

            infoXml.ParentUID = info.m_nParentUID;

            if(infoXml.Sensitivity == null) infoXml.Sensitivity = new IVRuleInfoXmlSensitivity();
            if (infoXml.Sensitivity.RuleSensitivityXml == null) infoXml.Sensitivity.RuleSensitivityXml = new RuleSensitivityXml();
            infoXml.Sensitivity.RuleSensitivityXml.Step = info.m_Sensitivity.m_nStep;
                        
            infoXml.SizeFilterSet = info.m_bSizeFilterSet;
            infoXml.UID = info.m_nUID;

            return infoXml;
        }

        /// <summary>
        /// Reverse mapping. Whatever the message lacks keeps the CommonLib defaults: a null
        /// ArrSizeObj leaves m_arrSizeObj as constructed, and a null ListAreaObj or ListLineObj
        /// adds nothing to its list.
        /// </summary>
        public static CommonLib.Control.IVRuleInfo ConvIVRuleInfo(IVRuleInfoXml infoXml)
        {
            CommonLib.Control.IVRuleInfo info = new CommonLib.Control.IVRuleInfo();

            if (infoXml.ArrSizeObj != null)
            {
                for (int i = 0; i < infoXml.ArrSizeObj.Length; i++)
                {
                    RuleSizeObjectXml sizeObjXml = infoXml.ArrSizeObj[i];
                    CommonLib.Control.IVRuleInfo.RuleSizeObject sizeObj = new CommonLib.Control.IVRuleInfo.RuleSizeObject();
                    sizeObj.m_bEnable = sizeObjXml.Enable;
                    sizeObj.m_nBlobHeight = sizeObjXml.BlobHeight;
                    sizeObj.m_nBlobWidth = sizeObjXml.BlobWidth;
                    sizeObj.m_nSizeFilterType = sizeObjXml.SizeFilterType;
                    sizeObj.m_nType = (CommonLib.Control.IVRuleInfo.IV_RULE_TYPE)sizeObjXml.Type;
                    // The target array is created on the first entry, sized to the XML array, and
                    // filled at the same index.
                    if (info.m_arrSizeObj == null) info.m_arrSizeObj = new CommonLib.Control.IVRuleInfo.RuleSizeObject[infoXml.ArrSizeObj.Length];
                    info.m_arrSizeObj[i] = sizeObj;
                }
            }

            info.m_bActivated = infoXml.Activated;
            info.m_bFullViewSet = infoXml.FullViewSet;
            info.m_bSizeFilterSet = infoXml.SizeFilterSet;

            // FullObj and Sensitivity replace the defaults only when present. Their inner
            // RuleFullObjectXml and RuleSensitivityXml are then read without a check, so a wrapper
            // that is present must carry them.
            if (infoXml.FullObj != null)
            {
                info.m_FullObj = new CommonLib.Control.IVRuleInfo.RuleFullObject();
                info.m_FullObj.m_bEnable = infoXml.FullObj.RuleFullObjectXml.Enable;
                info.m_FullObj.m_DetectRule = (CommonLib.Control.IVRuleInfo.IV_RULE_DETECT_TYPE)infoXml.FullObj.RuleFullObjectXml.DetectRule;
                info.m_FullObj.m_nType = (CommonLib.Control.IVRuleInfo.IV_RULE_TYPE)infoXml.FullObj.RuleFullObjectXml.Type;
            }

            if (infoXml.ListAreaObj != null)
            {
                for (int i = 0; i < infoXml.ListAreaObj.Length; i++)
                {
                    RuleObjectXml ruleObject = infoXml.ListAreaObj[i];
                    CommonLib.Control.IVRuleInfo.RuleObject ruleObj = new CommonLib.Control.IVRuleInfo.RuleObject();
                    ruleObj.m_bEnable = ruleObject.Enable;
                    ruleObj.m_DetectRule = (CommonLib.Control.IVRuleInfo.IV_RULE_DETECT_TYPE)ruleObject.DetectRule;
                    if (ruleObject.PointXml != null)
                    {
                        for (int j = 0; j < ruleObject.PointXml.Length; j++)
                        {
                            CommonLib.Control.IVRuleInfo.POINT pt = new CommonLib.Control.IVRuleInfo.POINT();
                            pt.m_nX = ruleObject.PointXml[j].nX;
                            pt.m_nY = ruleObject.PointXml[j].nY;
                            ruleObj.m_lstPoint.Add(pt);
                        }
                    }
                    ruleObj.m_nID = ruleObject.ID;
                    ruleObj.m_nPolygon = ruleObject.Polygon;
                    ruleObj.m_nType = (CommonLib.Control.IVRuleInfo.IV_RULE_TYPE)ruleObject.Type;
                    info.m_lstAreaObj.Add(ruleObj);
                }
            }

            if (infoXml.ListLineObj != null)
            {
                for (int i = 0; i < infoXml.ListLineObj.Length; i++)
                {
                    RuleObjectXml ruleObject = infoXml.ListLineObj[i];
                    CommonLib.Control.IVRuleInfo.RuleObject ruleObj = new CommonLib.Control.IVRuleInfo.RuleObject();
                    ruleObj.m_bEnable = ruleObject.Enable;
                    ruleObj.m_DetectRule = (CommonLib.Control.IVRuleInfo.IV_RULE_DETECT_TYPE)ruleObject.DetectRule;
                    if (ruleObject.PointXml != null)
                    {
                        for (int j = 0; j < ruleObject.PointXml.Length; j++)
                        {
                            CommonLib.Control.IVRuleInfo.POINT pt = new CommonLib.Control.IVRuleInfo.POINT();
                            pt.m_nX = ruleObject.PointXml[j].nX;
                            pt.m_nY = ruleObject.PointXml[j].nY;
                            ruleObj.m_lstPoint.Add(pt);
                        }
                    }
                    ruleObj.m_nID = ruleObject.ID;
                    ruleObj.m_nPolygon = ruleObject.Polygon;
                    ruleObj.m_nType = (CommonLib.Control.IVRuleInfo.IV_RULE_TYPE)ruleObject.Type;
                    info.m_lstLineObj.Add(ruleObj);
                }
            }

            info.m_nCommand = infoXml.Command;
            info.m_nParentUID = infoXml.ParentUID;
            info.m_nUID = infoXml.UID;

            if (infoXml.Sensitivity != null)
            {
                info.m_Sensitivity = new CommonLib.Control.IVRuleInfo.RuleSensitivity();
                info.m_Sensitivity.m_nStep = infoXml.Sensitivity.RuleSensitivityXml.Step;
            }

            return info;
        }
        #endregion

        #region 구조체 개별 매핑 함수 - PowerCtrlXml


        /// <summary>
        /// Copies only the parent UID and UID in each direction.
        /// </summary>
        public static CommonLib.Control.PowerCtrl ConvPowerCtrl(PowerCtrlXml ctrlXml)
        {
            CommonLib.Control.PowerCtrl ctrl = new CommonLib.Control.PowerCtrl();

            ctrl.m_nParentUID = ctrlXml.ParentUID;
            ctrl.m_nUID = ctrlXml.UID;

            return ctrl;
        }

        public static PowerCtrlXml ConvPowerCtrl(CommonLib.Control.PowerCtrl ctrl)
        {
            PowerCtrlXml ctrlXml = new PowerCtrlXml();

            ctrlXml.ParentUID = ctrl.m_nParentUID;
            ctrlXml.UID = ctrl.m_nUID;

            return ctrlXml;
        }

        #endregion


        #region 구조체 개별 매핑 함수 - HeartBeatXml

        /// <summary>
        /// Copies the reserved value, time and heartbeat type; the overload below is its inverse.
        /// </summary>
        public static CommonLib.Control.HeartBeat ConvHeartBeat(HeartBeatXml xml)
        {
            CommonLib.Control.HeartBeat beat = new CommonLib.Control.HeartBeat();
            beat.m_nReserved = xml.Reserved;
            beat.m_nTime = xml.Time;
            beat.m_nHeartbeatType = xml.HeartBeatType;

            return beat;
        }

        public static HeartBeatXml ConvHeartBeat(CommonLib.Control.HeartBeat beat)
        {
            HeartBeatXml xml = new HeartBeatXml();
            xml.Reserved = beat.m_nReserved;
            xml.Time = beat.m_nTime;
            xml.HeartBeatType = beat.m_nHeartbeatType;

            return xml;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - ExtAuxCtrlXml

        /// <summary>
        /// Maps an auxiliary control list: each item's index, status, type and name become an
        /// ExtAuxCtrl.ListItem. The XML parent member is ParendUID and maps to m_nParentUID.
        /// </summary>
        public static CommonLib.Control.ExtAuxCtrl ConvExtAuxCtrl(ExtAuxCtrlXml ctrlXml)
        {
            CommonLib.Control.ExtAuxCtrl ctrl = new CommonLib.Control.ExtAuxCtrl();

            if (ctrlXml.ListItem != null)
            {
                for (int i = 0; i < ctrlXml.ListItem.Length; i++)
                {
                    CommonLib.Control.ExtAuxCtrl.ListItem item = new CommonLib.Control.ExtAuxCtrl.ListItem();
                    item.m_nIndex = ctrlXml.ListItem[i].Index;
                    item.m_nStatus = ctrlXml.ListItem[i].Status;
                    item.m_nType = ctrlXml.ListItem[i].Type;
                    item.m_strName = ctrlXml.ListItem[i].Name;
                    ctrl.m_lstItem.Add(item);
                }
            }

            ctrl.m_nParentUID = ctrlXml.ParendUID;
            ctrl.m_nUID = ctrlXml.UID;
            
            return ctrl;
        }

        /// <summary>
        /// Reverse mapping. ListItem is created on the first item, so an empty list leaves it null.
        /// </summary>
        public static ExtAuxCtrlXml ConvExtAuxCtrl(CommonLib.Control.ExtAuxCtrl ctrl)
        {
            ExtAuxCtrlXml ctrlXml = new ExtAuxCtrlXml();

            for (int i = 0; i < ctrl.m_lstItem.Count; i++)
            {
                if (ctrlXml.ListItem == null) ctrlXml.ListItem = new ExtAuxCtrlXmlListItem[ctrl.m_lstItem.Count];
                if (ctrlXml.ListItem[i] == null) ctrlXml.ListItem[i] = new ExtAuxCtrlXmlListItem();
                ExtAuxCtrlXmlListItem item = new ExtAuxCtrlXmlListItem();
                item.Index = ctrl.m_lstItem[i].m_nIndex;
                item.Name = ctrl.m_lstItem[i].m_strName;
                item.Status = ctrl.m_lstItem[i].m_nStatus;
                item.Type = ctrl.m_lstItem[i].m_nType;
                ctrlXml.ListItem[i] = item;
            }

            ctrlXml.ParendUID = ctrl.m_nParentUID;
            ctrlXml.UID = ctrl.m_nUID;
            
            return ctrlXml;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - VideoLossEndEvt

        /// <summary>
        /// Builds a video-loss-end event message from an EventObj. IDs and device event time are
        /// copied, and the event and local event DateTime values are split into year through
        /// second, so milliseconds and DST are not carried.
        /// </summary>
        public static VideoLossEndEvt ConvVideoLossEndEvent(CommonLib.EventObj EvtObj)
        {
            VideoLossEndEvt videoLossEndEvt = new VideoLossEndEvt();

            videoLossEndEvt.ParentUID = EvtObj.ParentUuid;
            videoLossEndEvt.UID = EvtObj.Uuid;
            videoLossEndEvt.DeviceEventTime = EvtObj.m_tDeviceEvent;
            videoLossEndEvt.EVENT_TIME = new VideoLossEndEvtEVENT_TIME();
            videoLossEndEvt.LOCAL_EVENT_TIME = new VideoLossEndEvtLOCAL_EVENT_TIME();
            videoLossEndEvt.EVENT_TIME = ConvertUtil.ConvDateTimeToXmlTime<System.DateTime, VideoLossEndEvtEVENT_TIME>(EvtObj.m_tEvent, videoLossEndEvt.EVENT_TIME);
            videoLossEndEvt.LOCAL_EVENT_TIME = ConvertUtil.ConvDateTimeToXmlTime<System.DateTime, VideoLossEndEvtLOCAL_EVENT_TIME>(EvtObj.m_tLocalEvent, videoLossEndEvt.LOCAL_EVENT_TIME);

			return videoLossEndEvt;
        }

        /// <summary>
        /// Fills an existing EventObj from the message. evtObj is a ref parameter, so the writes
        /// land in the caller's variable.
        /// </summary>
        public static void ConvVideoLossEndEvent(VideoLossEndEvt videoLossEndEvt,  ref CommonLib.EventObj  evtObj)
        {
 		    evtObj.ParentUuid = videoLossEndEvt.ParentUID;
            evtObj.Uuid = videoLossEndEvt.UID;
            evtObj.m_tDeviceEvent =  videoLossEndEvt.DeviceEventTime;
            // Both times are rebuilt through ConvXmlTimeToDateTime. An invalid date in either
            // element throws ArgumentOutOfRangeException after ParentUuid, Uuid and m_tDeviceEvent
            // have already been overwritten.
            evtObj.m_tEvent = ConvertUtil.ConvXmlTimeToDateTime<VideoLossEndEvtEVENT_TIME>(videoLossEndEvt.EVENT_TIME);
            evtObj.m_tLocalEvent =  ConvertUtil.ConvXmlTimeToDateTime<VideoLossEndEvtLOCAL_EVENT_TIME>(videoLossEndEvt.LOCAL_EVENT_TIME);
        }

        #endregion

        #region 구조체 개별 매핑 함수 - OutputCtrl

        /// <summary>
        /// Copies parent UID, UID and output status in each direction.
        /// </summary>
        public static CommonLib.Control.AlarmOutCtrl ConvAlarmOutCtrl(AlarmOutCtrlXml body)
        {
            CommonLib.Control.AlarmOutCtrl  alarmOutCtrl = new CommonLib.Control.AlarmOutCtrl ();

            alarmOutCtrl.m_nParentUID = body.ParentUID;
            alarmOutCtrl.m_nUID = body.UID;
            alarmOutCtrl.m_nStatus = body.Status;

            return alarmOutCtrl;
        }

        public static AlarmOutCtrlXml ConvAlarmOutCtrl(CommonLib.Control.AlarmOutCtrl alarmOutCtrl)
        {
            AlarmOutCtrlXml body = new AlarmOutCtrlXml();
            
            body.ParentUID = alarmOutCtrl.m_nParentUID;
            body.UID = alarmOutCtrl.m_nUID;
            body.Status = alarmOutCtrl.m_nStatus;

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - DeviceIpInstall

        /// <summary>
        /// Maps an IP install request or result; ResCode becomes a RES_CODE by numeric cast.
        /// </summary>
        public static CommonLib.Control.DeviceIpInstall ConvDeviceIpInstall(DeviceIpInstallXml body)
        {
            CommonLib.Control.DeviceIpInstall deviceIpInstall = new CommonLib.Control.DeviceIpInstall();

            deviceIpInstall.m_nUID = body.UID;
            deviceIpInstall.m_nParentUID = body.ParentUID;
            deviceIpInstall.m_nResWaitTime = body.ResWaitTime;
            deviceIpInstall.m_nMediaServerUID = body.MediaServerUID;
            deviceIpInstall.m_strVendorName = body.VendorName;
            deviceIpInstall.m_strModelName = body.ModelName;
            deviceIpInstall.m_strDeviceName = body.DeviceName;
            deviceIpInstall.m_strMACAddress = body.MACAddress;
            deviceIpInstall.m_strIPAddress = body.IPAddress;
            deviceIpInstall.m_strSubnetMask = body.SubnetMask;
            deviceIpInstall.m_strGateway = body.Gateway;
            // The XML password has one wrapper character at each end, which is stripped here, so
            // "^abc^" gives "abc". The first and last characters are removed whatever they are,
            // and a password shorter than two characters makes Substring throw.
            deviceIpInstall.m_strPassword = body.Password.Substring(1, body.Password.Length - 2);
            deviceIpInstall.m_nPort = body.Port;
            deviceIpInstall.m_nHttpPort = body.HttpPort;
            deviceIpInstall.m_nResCode = (CommonLib.RES_CODE)body.ResCode;

            return deviceIpInstall;
        }

        public static DeviceIpInstallXml ConvDeviceIpInstall(CommonLib.Control.DeviceIpInstall deviceIpInstall)
        {
            DeviceIpInstallXml body = new DeviceIpInstallXml();
 
            body.UID = deviceIpInstall.m_nUID;
            body.ParentUID = deviceIpInstall.m_nParentUID;
            body.ResWaitTime = deviceIpInstall.m_nResWaitTime;
            body.MediaServerUID = deviceIpInstall.m_nMediaServerUID;
            body.VendorName = deviceIpInstall.m_strVendorName;
            body.ModelName = deviceIpInstall.m_strModelName;
            body.DeviceName = deviceIpInstall.m_strDeviceName;
            body.MACAddress = deviceIpInstall.m_strMACAddress;
            body.IPAddress = deviceIpInstall.m_strIPAddress;
            body.SubnetMask = deviceIpInstall.m_strSubnetMask;
            body.Gateway = deviceIpInstall.m_strGateway;
            // Wraps the password in '^' on both sides, the form the reverse method strips, so
            // "abc" is sent as "^abc^" and a null password becomes "^^".
            body.Password = "^" + deviceIpInstall.m_strPassword + "^";
            body.Port = deviceIpInstall.m_nPort;
            body.HttpPort = deviceIpInstall.m_nHttpPort;
            body.ResCode = (int)deviceIpInstall.m_nResCode;

            return body;
        }



        #endregion

        #region 구조체 개별 매핑 함수 - DdnsRegister

        /// <summary>
        /// Copies address, port, activation, ID and status in each direction; DdnsId maps to
        /// m_strDdnsID.
        /// </summary>
        public static CommonLib.Control.DdnsRegister ConvDdnsRegister(DdnsRegisterXml body)
        {
            CommonLib.Control.DdnsRegister  ddnsRegister  = new CommonLib.Control.DdnsRegister ();

            ddnsRegister.m_strAddress = body.Address;
            ddnsRegister.m_nPort = body.Port;
            ddnsRegister.m_nActivate = body.Activate;
            ddnsRegister.m_strDdnsID = body.DdnsId;
            ddnsRegister.m_nStatus = body.Status;

            return ddnsRegister;
        }

        public static DdnsRegisterXml ConvDdnsRegister(CommonLib.Control.DdnsRegister ddnsRegister)
        {
            DdnsRegisterXml body = new DdnsRegisterXml();

            body.Address = ddnsRegister.m_strAddress;
            body.Port = ddnsRegister.m_nPort;
            body.Activate = ddnsRegister.m_nActivate;
            body.DdnsId = ddnsRegister.m_strDdnsID;
            body.Status = ddnsRegister.m_nStatus;

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - MediaServerConfig

        /// <summary>
        /// UID is copied, and Command and SubCommand map to m_nMsCommand and m_nMsSubCommand.
        /// </summary>
        public static CommonLib.Control.MediaServerConfig ConvMediaServerConfig(MediaServerConfigXml body)
        {
            CommonLib.Control.MediaServerConfig mediaServerConfig = new CommonLib.Control.MediaServerConfig();

            mediaServerConfig.m_nUID = body.UID;
            mediaServerConfig.m_nMsCommand = body.Command;
            mediaServerConfig.m_nMsSubCommand = body.SubCommand;

            return mediaServerConfig;
        }

        public static MediaServerConfigXml ConvMediaServerConfig(CommonLib.Control.MediaServerConfig mediaServerConfig)
        {
            MediaServerConfigXml body = new MediaServerConfigXml();

            body.UID = mediaServerConfig.m_nUID;
            body.Command = mediaServerConfig.m_nMsCommand;
            body.SubCommand = mediaServerConfig.m_nMsSubCommand;

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - DefogCtrl

        /// <summary>
        /// Copies the get flag, level, mode, parent UID and UID in each direction.
        /// </summary>
        public static CommonLib.Control.DefogCtrl ConvDefog(DefogXml body)
        {
            CommonLib.Control.DefogCtrl defog = new CommonLib.Control.DefogCtrl();
            defog.m_nParentUID = body.ParentUID;
            defog.m_nUID = body.UID;
            defog.m_bGet = body.Get;
            defog.m_nLevel = body.Level;
            defog.m_nMode = body.Mode;

            return defog;
        }

        public static DefogXml ConvDefog(CommonLib.Control.DefogCtrl body)
        {
            DefogXml defog = new DefogXml();
            defog.Get = body.m_bGet;
            defog.Level = body.m_nLevel;
            defog.Mode = body.m_nMode;
            defog.ParentUID = body.m_nParentUID;
            defog.UID = body.m_nUID;

            return defog;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SnmpData

        /// <summary>
        /// Copies the memory, BPS, CPU and HDD figures for one UID; ConvSnmpInfo reuses it for each
        /// entry.
        /// </summary>
        public static CommonLib.Control.SnmpData ConvSnmpData(SnmpDataXml body)
        {
            CommonLib.Control.SnmpData snmpData = new CommonLib.Control.SnmpData();
            snmpData.m_nUID = body.UID;
            snmpData.m_nMemory = body.Memory;
            snmpData.m_nBPS = body.BPS;
            snmpData.m_nCPU = body.CPU;
            snmpData.m_nHDD = body.HDD;

            return snmpData;
        }

        public static SnmpDataXml ConvSnmpData(CommonLib.Control.SnmpData snmpData)
        {
            SnmpDataXml body = new SnmpDataXml();
            body.UID = snmpData.m_nUID;
            body.Memory = snmpData.m_nMemory;
            body.BPS = snmpData.m_nBPS;
            body.CPU = snmpData.m_nCPU;
            body.HDD = snmpData.m_nHDD;

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - SnmpInfo

        /// <summary>
        /// Converts each SnmpDataXml with ConvSnmpData and appends it to m_lstSnmpData; a null
        /// array adds nothing.
        /// </summary>
        public static CommonLib.Control.SnmpInfo ConvSnmpInfo(SnmpInfoXml body)
        {
            CommonLib.Control.SnmpInfo snmpInfo = new CommonLib.Control.SnmpInfo();

            snmpInfo.m_nUID = body.UID;

            if (body.SnmpDataXml != null)
            {
                foreach (SnmpDataXml snmpData in body.SnmpDataXml)
                {
                    snmpInfo.m_lstSnmpData.Add(ConvSnmpData(snmpData));
                }
            }

            return snmpInfo;
        }

        public static SnmpInfoXml ConvSnmpInfo(CommonLib.Control.SnmpInfo snmpInfo)
        {
            SnmpInfoXml body = new SnmpInfoXml();

            body.UID = snmpInfo.m_nUID;

            // The XML array is created whenever the list exists, so an empty list gives an empty
            // array and only a null list leaves SnmpDataXml null.
            if (snmpInfo.m_lstSnmpData != null)
            {
                body.SnmpDataXml = new SnmpDataXml[snmpInfo.m_lstSnmpData.Count];

                for (int i = 0; i < snmpInfo.m_lstSnmpData.Count; i++)
                {
                    body.SnmpDataXml[i] = ConvSnmpData(snmpInfo.m_lstSnmpData[i]);
                }
            }

            return body;
        }

        #endregion

        #region 구조체 개별 매핑 함수 - TalkAction

        /// <summary>
        /// Both values are cast to uint on the way in; the overload below assigns them back without
        /// a cast.
        /// </summary>
        public static CommonLib.Control.TalkInfo ConvTalkAction(TalkAction body)
        {
            CommonLib.Control.TalkInfo talkAction = new CommonLib.Control.TalkInfo();

            talkAction.m_nCameraUID = (uint) body.CamUID;
            talkAction.m_nIndex = (uint) body.TalkIndex;

            return talkAction;
        }

        public static TalkAction ConvTalkAction(CommonLib.Control.TalkInfo talkAction)
        {
            TalkAction body = new TalkAction();

            body.CamUID = talkAction.m_nCameraUID;
            body.TalkIndex = talkAction.m_nIndex;  

            return body;
        }

        #endregion
    }
}
