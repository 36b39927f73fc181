/*
 * Holds the live event state of one camera shown in a grid, and converts it to and from a 64-bit
 * event flag word. SetEventFlag splits an incoming word into one boolean per event type and one
 * per numbered alarm. GetEventFlag packs those booleans back into a word. SetEventDisble,
 * SetAlarmEventEnable and SetEventEnableByAlarm adjust a parallel set of enable booleans. The
 * combined IsAlarm state and the sixteen numbered alarms stay linked: setting IsAlarm copies its
 * value to all sixteen, and each numbered alarm setter recomputes IsAlarm as their OR. Most
 * setters raise PropertyChanged so a bound view can refresh.
 */
using System;
using System.ComponentModel;

namespace VMM
{
    /// <summary>
    /// Notifies listeners through OnPropertyChanged from the event and enable properties, while
    /// Number, Name and IsSelected are plain stored values that raise no notification.
    /// </summary>
    public class CameraGridItem : INotifyPropertyChanged
    {
        private uint _Number;

        /// <summary>
        /// Position number passed to the constructor; assigning it later raises no PropertyChanged.
        /// </summary>
        public uint Number
        {
            get => _Number;
            set => _Number = value;
        }
        private string _Name;
        /// <summary>
        /// Composed by the constructor from the camera and device names; its setter stores the text
        /// without notifying.
        /// </summary>
        public string Name
        {
            get => _Name;
            set => _Name = value;
        }
        /// <summary>
        /// Set only in the constructor from its MLUID argument; with no setter, it stays fixed for
        /// the object's life.
        /// </summary>
        private Guid _MLUID;
        public Guid MLUID => _MLUID;
        /// <summary>
        /// Copied from the camera's Uuid in the constructor and read-only afterwards.
        /// </summary>
        private Guid _CamUID;
        public Guid CamUID => _CamUID;


        /// <summary>
        /// Current state of each event type, one per low bit of the flag word in declaration order:
        /// audio is value 1, motion 2, video loss 4 and so on up to defocus at 4096 (bits 0 through
        /// 12).
        /// </summary>
        private bool _IsAudioDetecting;        
        private bool _IsMotionDetecting;        
        private bool _IsVideoLoss;        
        private bool _IsAlarm;        
        private bool _IsPassing;        
        private bool _IsEntering;        
        private bool _IsExiting;        
        private bool _IsIVDetect;        
        private bool _IsAppearDisappear;        
        private bool _IsSceneChange;
        private bool _IsTracking;
        private bool _IsFaceDetecting;
        private bool _IsDefocus;


        /// <summary>
        /// Enable switch for each event type, in the same order. The constructor starts them all
        /// true and SetEventDisble can only clear them. Only IsAlarmEnable can be set back true,
        /// through SetAlarmEventEnable.
        /// </summary>
        private bool _IsAudioDetectingEnable;   
        private bool _IsMotionDetectingEnable;   
        private bool _IsVideoLossEnable;   
        private bool _IsAlarmEnable;
        private bool _IsPassingEnable;
        private bool _IsEnteringEnable;
        private bool _IsExitingEnable;
        private bool _IsIVDetectEnable;
        private bool _IsAppearDisappearEnable;
        private bool _IsSceneChangeEnable;
        private bool _IsTrackingEnable;
        private bool _IsFaceDetectingEnable;
        private bool _IsDefocusEnable;

        /// <summary>
        /// CHANNEL_EVENT_TYPE_ETC_ALARM1      : 4611686018427387904  #define 0x4000000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM2      : 2305843009213693952  #define 0x2000000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM3      : 1152921504606846976  #define 0x1000000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM4      : 576460752303423488   #define 0x0800000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM5      : 288230376151711744   #define 0x0400000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM6      : 144115188075855872   #define 0x0200000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM7      : 72057594037927936    #define 0x0100000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM8      : 36028797018963968    #define 0x0080000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM9      : 18014398509481984    #define 0x0040000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM10     : 9007199254740992     #define 0x0020000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM11     : 4503599627370496     #define 0x0010000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM12     : 2251799813685248     #define 0x0008000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM13     : 1125899906842624     #define 0x0004000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM14     : 562949953421312      #define 0x0002000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM15     : 281474976710656      #define 0x0001000000000000ULL 
        /// CHANNEL_EVENT_TYPE_ETC_ALARM16     : 140737488355328      #define 0x0000800000000000ULL
        /// </summary>
        private bool _IsAlarm1;
        /// <summary>
        /// Together with _IsAlarm1, these hold the sixteen numbered alarms. Alarm N sits at bit 63
        /// minus N, so alarm 2 is bit 61 (2305843009213693952) and alarm 16 is bit 47.
        /// </summary>
        private bool _IsAlarm2;
        private bool _IsAlarm3;
        private bool _IsAlarm4;
        private bool _IsAlarm5;
        private bool _IsAlarm6;
        private bool _IsAlarm7;
        private bool _IsAlarm8;
        private bool _IsAlarm9;
        private bool _IsAlarm10;
        private bool _IsAlarm11;
        private bool _IsAlarm12;
        private bool _IsAlarm13;
        private bool _IsAlarm14;
        private bool _IsAlarm15;
        private bool _IsAlarm16;

        /// <summary>
        /// Per-alarm enable switches, matched by number to _IsAlarm1 through _IsAlarm16 and to the
        /// same bits in SetEventDisble; SetEventEnableByAlarm turns them on by number.
        /// </summary>
        private bool _IsAlarmEnable1;
        private bool _IsAlarmEnable2;
        private bool _IsAlarmEnable3;
        private bool _IsAlarmEnable4;
        private bool _IsAlarmEnable5;
        private bool _IsAlarmEnable6;
        private bool _IsAlarmEnable7;
        private bool _IsAlarmEnable8;
        private bool _IsAlarmEnable9;
        private bool _IsAlarmEnable10;
        private bool _IsAlarmEnable11;
        private bool _IsAlarmEnable12;
        private bool _IsAlarmEnable13;
        private bool _IsAlarmEnable14;
        private bool _IsAlarmEnable15;
        private bool _IsAlarmEnable16;


        /// <summary>
        /// Every event property follows this pattern: store the value, then raise PropertyChanged
        /// with the property's name. The event fires even when the value did not change, so
        /// handlers can see repeated notifications.
        /// </summary>
        public bool IsAudioDetecting
        {
            get
            {
                return _IsAudioDetecting;
            }

            set
            {
                _IsAudioDetecting = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAudioDetecting"));
            }
        }

        /// <summary>
        /// Maps to flag value 2 in SetEventFlag and GetEventFlag.
        /// </summary>
        public bool IsMotionDetecting
        {
            get
            {
                return _IsMotionDetecting;
            }

            set
            {
                _IsMotionDetecting = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsMotionDetecting"));
            }
        }

        public bool IsVideoLoss
        {
            get
            {
                return _IsVideoLoss;
            }

            set
            {
                _IsVideoLoss = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsVideoLoss"));
            }
        }

        /// <summary>
        /// Combined alarm state; it maps to flag value 8 but is kept in step with the sixteen
        /// numbered alarms.
        /// </summary>
        public bool IsAlarm
        {
            get
            {
                return _IsAlarm;
            }
            
            // Writes the value through to all sixteen numbered alarms. Each of their setters calls
            // IsAlarmUpdate, which rewrites _IsAlarm and notifies IsAlarm, so one assignment
            // raises the IsAlarm notification sixteen times plus once at the end. When clearing,
            // handlers may briefly see IsAlarm still true while later alarms keep their old true
            // value. Once all sixteen equal the value, _IsAlarm equals it too.
            set
            {
                _IsAlarm = value;
                IsAlarm1 = value;
                IsAlarm2 = value;
                IsAlarm3 = value;
                IsAlarm4 = value;
                IsAlarm5 = value;
                IsAlarm6 = value;
                IsAlarm7 = value;
                IsAlarm8 = value;
                IsAlarm9 = value;
                IsAlarm10 = value;
                IsAlarm11 = value;
                IsAlarm12 = value;
                IsAlarm13 = value;
                IsAlarm14 = value;
                IsAlarm15 = value;
                IsAlarm16 = value;
                // Raised last, when _IsAlarm already matches the assigned value after the sixteen
                // updates.
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm"));
            }
        }
       

        public bool IsPassing
        {
            get
            {
                return _IsPassing;
            }

            set
            {
                _IsPassing = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsPassing"));
            }
        }

        public bool IsEntering
        {
            get
            {
                return _IsEntering;
            }

            set
            {
                _IsEntering = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsEntering"));
            }
        }

        public bool IsExiting
        {
            get
            {
                return _IsExiting;
            }

            set
            {
                _IsExiting = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsExiting"));
            }
        }

        /// <summary>
        /// Maps to flag value 128.
        /// </summary>
        public bool IsIVDetect
        {
            get
            {
                return _IsIVDetect;
            }

            set
            {
                _IsIVDetect = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsIVDetect"));
            }
        }

        public bool IsAppearDisappear
        {
            get
            {
                return _IsAppearDisappear;
            }

            set
            {
                _IsAppearDisappear = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAppearDisappear"));
            }
        }

        public bool IsSceneChange
        {
            get
            {
                return _IsSceneChange;
            }

            set
            {
                _IsSceneChange = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsSceneChange"));
            }
        }

        /// <summary>
        /// Expression-bodied getter, with the same notify-on-every-set behaviour as the other event
        /// properties.
        /// </summary>
        public bool IsTracking
        {
            get => _IsTracking;
            set
            {
                _IsTracking = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsTracking"));
            }
        }



        public bool IsFaceDetecting
        {
            get => _IsFaceDetecting;
            set
            {
                _IsFaceDetecting = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsFaceDetecting"));
            }
        }

        /// <summary>
        /// Maps to flag value 4096, the highest of the low event bits.
        /// </summary>
        public bool IsDefocus
        {
            get => _IsDefocus;
            set
            {
                _IsDefocus = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsDefocus"));
            }
        }

        /// <summary>
        /// Enable properties only store and notify. Nothing in this class reads them when setting
        /// or packing event state, so an event can be true while its enable switch is false.
        /// </summary>
        public bool IsAudioDetectingEnable
        {
            get
            {
                return _IsAudioDetectingEnable;
            }

            set
            {
                _IsAudioDetectingEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAudioDetectingEnable"));
            }
        }

        public bool IsMotionDetectingEnable
        {
            get
            {
                return _IsMotionDetectingEnable;
            }

            set
            {
                _IsMotionDetectingEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsMotionDetectingEnable"));
            }
        }

        public bool IsVideoLossEnable
        {
            get
            {
                return _IsVideoLossEnable;
            }

            set
            {
                _IsVideoLossEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsVideoLossEnable"));
            }
        }

        /// <summary>
        /// Independent of IsAlarmEnable1 through IsAlarmEnable16; changing one does not change the
        /// others.
        /// </summary>
        public bool IsAlarmEnable
        {
            get
            {
                return _IsAlarmEnable;
            }

            set
            {
                _IsAlarmEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable"));
            }
        }

        public bool IsPassingEnable
        {
            get
            {
                return _IsPassingEnable;
            }

            set
            {
                _IsPassingEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsPassingEnable"));
            }
        }

        public bool IsEnteringEnable
        {
            get
            {
                return _IsEnteringEnable;
            }

            set
            {
                _IsEnteringEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsEnteringEnable"));
            }
        }

        public bool IsExitingEnable
        {
            get
            {
                return _IsExitingEnable;
            }

            set
            {
                _IsExitingEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsExitingEnable"));
            }
        }

        public bool IsIVDetectEnable
        {
            get
            {
                return _IsIVDetectEnable;
            }

            set
            {
                _IsIVDetectEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsIVDetectEnable"));
            }
        }

        public bool IsAppearDisappearEnable
        {
            get
            {
                return _IsAppearDisappearEnable;
            }

            set
            {
                _IsAppearDisappearEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAppearDisappearEnable"));
            }
        }

        public bool IsSceneChangeEnable
        {
            get
            {
                return _IsSceneChangeEnable;
            }

            set
            {
                _IsSceneChangeEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsSceneChangeEnable"));
            }
        }

        public bool IsTrackingEnable
        {
            get => _IsTrackingEnable;
            set
            {
                _IsTrackingEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsTrackingEnable"));
            }
        }

        public bool IsFaceDetectingEnable
        {
            get => _IsFaceDetectingEnable;
            set
            {
                _IsFaceDetectingEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsFaceDetectingEnable"));
            }
        }

        public bool IsDefocusEnable
        {
            get => _IsDefocusEnable;
            set
            {
                _IsDefocusEnable = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsDefocusEnable"));
            }
        }


        public bool IsAlarm1
        {
            get
            {
                return _IsAlarm1;
            }

            // Stores the value and notifies for IsAlarm1, then calls IsAlarmUpdate so the combined
            // IsAlarm follows. Because of this order, IsAlarm1 handlers run before IsAlarm has
            // been recomputed.
            set
            {
                _IsAlarm1 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm1"));
                IsAlarmUpdate();

            }
        }

        /// <summary>
        /// Recomputes the combined alarm as the OR of the sixteen numbered alarms. It writes
        /// _IsAlarm directly, bypassing the IsAlarm setter, so the numbered alarms are not
        /// overwritten and the calls do not recurse. It notifies IsAlarm on every call, changed or
        /// not. Example: with only IsAlarm7 true, _IsAlarm becomes true; with all false it becomes
        /// false.
        /// </summary>
        public void IsAlarmUpdate()
        {
            if (IsAlarm1 || IsAlarm2 || IsAlarm3 || IsAlarm4 || IsAlarm2 || IsAlarm5 || IsAlarm6 || IsAlarm7 || IsAlarm8
                || IsAlarm9 || IsAlarm10 || IsAlarm11 || IsAlarm12 || IsAlarm13 || IsAlarm14 || IsAlarm15 || IsAlarm16)
            {
                _IsAlarm = true;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm"));
            }
            else
            {
                _IsAlarm = false;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm"));
            }
        }

        /// <summary>
        /// Alarms 2 through 16 repeat IsAlarm1's pattern: store, notify under their own name, then
        /// refresh the combined IsAlarm.
        /// </summary>
        public bool IsAlarm2
        {
            get
            {
                return _IsAlarm2;
            }

            set
            {
                _IsAlarm2 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm2"));
                IsAlarmUpdate();
            }
        }

        public bool IsAlarm3
        {
            get
            {
                return _IsAlarm3;
            }

            set
            {
                _IsAlarm3 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm3"));
                IsAlarmUpdate();
            }
        }

        public bool IsAlarm4
        {
            get
            {
                return _IsAlarm4;
            }

            set
            {
                _IsAlarm4 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm4"));
                IsAlarmUpdate();
            }
        }

        public bool IsAlarm5
        {
            get
            {
                return _IsAlarm5;
            }

            set
            {
                _IsAlarm5 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm5"));
                IsAlarmUpdate();
            }
        }

        public bool IsAlarm6
        {
            get
            {
                return _IsAlarm6;
            }

            set
            {
                _IsAlarm6 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm6"));
                IsAlarmUpdate();
            }
        }

        public bool IsAlarm7
        {
            get
            {
                return _IsAlarm7;
            }

            set
            {
                _IsAlarm7 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm7"));
                IsAlarmUpdate();
            }
        }

        public bool IsAlarm8
        {
            get
            {
                return _IsAlarm8;
            }

            set
            {
                _IsAlarm8 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm8"));
                IsAlarmUpdate();
            }
        }

        public bool IsAlarm9
        {
            get
            {
                return _IsAlarm9;
            }

            set
            {
                _IsAlarm9 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm9"));
                IsAlarmUpdate();
            }
        }
        /// <summary>
        /// Alarm 10 maps to 9007199254740992, bit 53.
        /// </summary>
        public bool IsAlarm10
        {
            get
            {
                return _IsAlarm10;
            }

            set
            {
                _IsAlarm10 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm10"));
                IsAlarmUpdate();
            }
        }
        public bool IsAlarm11
        {
            get
            {
                return _IsAlarm11;
            }

            set
            {
                _IsAlarm11 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm11"));
                IsAlarmUpdate();
            }
        }
        public bool IsAlarm12
        {
            get
            {
                return _IsAlarm12;
            }

            set
            {
                _IsAlarm12 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm12"));
                IsAlarmUpdate();
            }
        }
        public bool IsAlarm13
        {
            get
            {
                return _IsAlarm13;
            }

            set
            {
                _IsAlarm13 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm13"));
                IsAlarmUpdate();
            }
        }
        public bool IsAlarm14
        {
            get
            {
                return _IsAlarm14;
            }

            set
            {
                _IsAlarm14 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm14"));
                IsAlarmUpdate();
            }
        }
        public bool IsAlarm15
        {
            get
            {
                return _IsAlarm15;
            }

            set
            {
                _IsAlarm15 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm15"));
                IsAlarmUpdate();
            }
        }
        /// <summary>
        /// SetEventFlag assigns IsAlarm16 last, so this IsAlarmUpdate call settles the final
        /// IsAlarm value after a flag word is applied.
        /// </summary>
        public bool IsAlarm16
        {
            get
            {
                return _IsAlarm16;
            }

            set
            {
                _IsAlarm16 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarm16"));
                IsAlarmUpdate();
            }
        }



        /// <summary>
        /// Numbered enable switches only store and notify; unlike IsAlarm1 through IsAlarm16, they
        /// do not feed into IsAlarmEnable.
        /// </summary>
        public bool IsAlarmEnable1
        {
            get
            {
                return _IsAlarmEnable1;
            }

            set
            {
                _IsAlarmEnable1 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable1"));
            }
        }

        public bool IsAlarmEnable2
        {
            get
            {
                return _IsAlarmEnable2;
            }

            set
            {
                _IsAlarmEnable2 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable2"));
            }
        }

        public bool IsAlarmEnable3
        {
            get
            {
                return _IsAlarmEnable3;
            }

            set
            {
                _IsAlarmEnable3 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable3"));
            }
        }

        public bool IsAlarmEnable4
        {
            get
            {
                return _IsAlarmEnable4;
            }

            set
            {
                _IsAlarmEnable4 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable4"));
            }
        }

        public bool IsAlarmEnable5
        {
            get
            {
                return _IsAlarmEnable5;
            }

            set
            {
                _IsAlarmEnable5 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable5"));
            }
        }

        public bool IsAlarmEnable6
        {
            get
            {
                return _IsAlarmEnable6;
            }

            set
            {
                _IsAlarmEnable6 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable6"));
            }
        }

        public bool IsAlarmEnable7
        {
            get
            {
                return _IsAlarmEnable7;
            }

            set
            {
                _IsAlarmEnable7 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable7"));
            }
        }

        public bool IsAlarmEnable8
        {
            get
            {
                return _IsAlarmEnable8;
            }

            set
            {
                _IsAlarmEnable8 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable8"));
            }
        }

        public bool IsAlarmEnable9
        {
            get
            {
                return _IsAlarmEnable9;
            }

            set
            {
                _IsAlarmEnable9 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable9"));
            }
        }
        public bool IsAlarmEnable10
        {
            get
            {
                return _IsAlarmEnable10;
            }

            set
            {
                _IsAlarmEnable10 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable10"));
            }
        }
        public bool IsAlarmEnable11
        {
            get
            {
                return _IsAlarmEnable11;
            }

            set
            {
                _IsAlarmEnable11 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable11"));
            }
        }
        public bool IsAlarmEnable12
        {
            get
            {
                return _IsAlarmEnable12;
            }

            set
            {
                _IsAlarmEnable12 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable12"));
            }
        }
        public bool IsAlarmEnable13
        {
            get
            {
                return _IsAlarmEnable13;
            }

            set
            {
                _IsAlarmEnable13 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable13"));
            }
        }
        public bool IsAlarmEnable14
        {
            get
            {
                return _IsAlarmEnable14;
            }

            set
            {
                _IsAlarmEnable14 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable14"));
            }
        }
        public bool IsAlarmEnable15
        {
            get
            {
                return _IsAlarmEnable15;
            }

            set
            {
                _IsAlarmEnable15 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable15"));
            }
        }
        public bool IsAlarmEnable16
        {
            get
            {
                return _IsAlarmEnable16;
            }

            set
            {
                _IsAlarmEnable16 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsAlarmEnable16"));
            }
        }

        bool _IsSelected;
        /// <summary>
        /// Selection state, stored without notification; nothing else in this class reads it.
        /// </summary>
        public bool IsSelected { get => _IsSelected; set => _IsSelected = value; }


        /// <summary>
        /// Builds the display name and fixes the two identifiers, then resets every event to false
        /// and every enable to true. No handler can be attached yet, so OnPropertyChanged finds
        /// PropertyChanged null and the notifications from these setters reach nobody.
        /// </summary>
        public CameraGridItem(uint Number, Guid MLUID, CommonLib.Channels.Camera CamInfo, string DeviceName)
        {
            this.Number = Number;
            // App.GetUseDeviceName() decides which camera name field is shown; either way the
            // device name follows in parentheses, e.g. camera "Lobby" on device "Rack A" gives
            // "Lobby ( Rack A )". A null CamInfo throws NullReferenceException here.
            if (App.GetUseDeviceName())
                Name = $"{CamInfo.Name2} ( {DeviceName} )";
            else
                Name = $"{CamInfo.Name} ( {DeviceName} )";
            _MLUID = MLUID;
            _CamUID = CamInfo.Uuid;

            IsAudioDetecting = false;
            IsMotionDetecting = false;
            IsVideoLoss = false;
            // IsAlarm = false already clears all sixteen numbered alarms; the assignments to
            // IsAlarm1 through IsAlarm16 below repeat that.
            IsAlarm = false;
            IsPassing = false;
            IsEntering = false;
            IsExiting = false;
            IsIVDetect = false;
            IsAppearDisappear = false;
            IsSceneChange = false;
            IsTracking = false;
            IsFaceDetecting = false;
            IsDefocus = false;
            IsAlarm1 = false;
            IsAlarm2 = false;
            IsAlarm3 = false;
            IsAlarm4 = false;
            IsAlarm5 = false;
            IsAlarm6 = false;
            IsAlarm7 = false;
            IsAlarm8 = false;
            IsAlarm9 = false;
            IsAlarm10 = false;
            IsAlarm11 = false;
            IsAlarm12 = false;
            IsAlarm13 = false;
            IsAlarm14 = false;
            IsAlarm15 = false;
            IsAlarm16 = false;

            // Enables start true, so each event stays enabled until SetEventDisble clears it.
            IsAudioDetectingEnable = true;
            IsMotionDetectingEnable = true;
            IsVideoLossEnable = true;
            IsAlarmEnable = true;
            IsPassingEnable = true;
            IsEnteringEnable = true;
            IsExitingEnable = true;
            IsIVDetectEnable = true;
            IsAppearDisappearEnable = true;
            IsSceneChangeEnable = true;
            IsTrackingEnable = true;
            IsFaceDetectingEnable = true;
            IsDefocusEnable = true;

            IsAlarmEnable1 = true;
            IsAlarmEnable2 = true;
            IsAlarmEnable3 = true;
            IsAlarmEnable4 = true;
            IsAlarmEnable5 = true;
            IsAlarmEnable6 = true;
            IsAlarmEnable7 = true;
            IsAlarmEnable8 = true;
            IsAlarmEnable9 = true;
            IsAlarmEnable10 = true;
            IsAlarmEnable11 = true;
            IsAlarmEnable12 = true;
            IsAlarmEnable13 = true;
            IsAlarmEnable14 = true;
            IsAlarmEnable15 = true;
            IsAlarmEnable16 = true;
        }

        /// <summary>
        /// Overwrites every event state from one flag word: each property becomes true exactly when
        /// its bit is set, so bits absent from the word clear the matching state. Bits 0 through 12
        /// feed the thirteen event types and bits 62 down to 47 feed alarms 1 through 16. Bits 13
        /// to 46 and bit 63 are not read.
        /// </summary>
        public void SetEventFlag(ulong nEventFlag)
        {
            // Example: a word of 3 sets audio and motion detection true and leaves every other low
            // event false.
            IsAudioDetecting = ((nEventFlag & 1) == 1);            
            IsMotionDetecting = ((nEventFlag & 2) == 2);
            IsVideoLoss = ((nEventFlag & 4) == 4);
            // Bit 8 sets IsAlarm and all numbered alarms, but the IsAlarm1 through IsAlarm16
            // assignments below overwrite them. The last IsAlarmUpdate leaves IsAlarm as the OR of
            // bits 62 to 47. So a word of 8 alone ends with IsAlarm false, while a word holding
            // 2305843009213693952 ends with IsAlarm2 and IsAlarm true.
            IsAlarm = ((nEventFlag & 8) == 8);
            IsPassing = ((nEventFlag & 16) == 16);
            IsEntering = ((nEventFlag & 32) == 32);
            IsExiting = ((nEventFlag & 64) == 64);
            IsIVDetect = ((nEventFlag & 128) == 128);
            IsAppearDisappear = ((nEventFlag & 256) == 256);
            IsSceneChange = ((nEventFlag & 512) == 512);
            IsTracking = ((nEventFlag & 1024) == 1024);
            IsFaceDetecting = ((nEventFlag & 2048) == 2048);
            IsDefocus = ((nEventFlag & 4096) == 4096);

            // Each test masks one bit and compares the result with the same mask. Alarm 1 is 2^62
            // and each following alarm halves it, down to alarm 16 at 2^47.
            IsAlarm1 = ((nEventFlag & 4611686018427387904) == 4611686018427387904);
            IsAlarm2 = ((nEventFlag & 2305843009213693952) == 2305843009213693952);
            IsAlarm3 = ((nEventFlag & 1152921504606846976) == 1152921504606846976);
            IsAlarm4 = ((nEventFlag & 576460752303423488) == 576460752303423488);
            IsAlarm5 = ((nEventFlag & 288230376151711744) == 288230376151711744);
            IsAlarm6 = ((nEventFlag & 144115188075855872) == 144115188075855872);
            IsAlarm7 = ((nEventFlag & 72057594037927936) == 72057594037927936);
            IsAlarm8 = ((nEventFlag & 36028797018963968) == 36028797018963968);
            IsAlarm9 = ((nEventFlag & 18014398509481984) == 18014398509481984);
            IsAlarm10 = ((nEventFlag & 9007199254740992) == 9007199254740992);
            IsAlarm11 = ((nEventFlag & 4503599627370496) == 4503599627370496);
            IsAlarm12 = ((nEventFlag & 2251799813685248) == 2251799813685248);
            IsAlarm13 = ((nEventFlag & 1125899906842624) == 1125899906842624);
            IsAlarm14 = ((nEventFlag & 562949953421312) == 562949953421312);
            IsAlarm15 = ((nEventFlag & 281474976710656) == 281474976710656);
            IsAlarm16 = ((nEventFlag & 140737488355328) == 140737488355328);

        }

        /// <summary>
        /// Turns on the enable switch for one numbered alarm, 1 to 16; any other value, including 0
        /// or a negative number, falls to default and changes nothing. It never turns a switch off;
        /// only SetEventDisble does that.
        /// </summary>
        public void SetEventEnableByAlarm(int alarmSeq)
        {
            switch (alarmSeq)
            {
                case 1: IsAlarmEnable1 = true; break;
                case 2: IsAlarmEnable2 = true; break;
                case 3: IsAlarmEnable3 = true; break;
                case 4: IsAlarmEnable4 = true; break;
                case 5: IsAlarmEnable5 = true; break;
                case 6: IsAlarmEnable6 = true; break;
                case 7: IsAlarmEnable7 = true; break;
                case 8: IsAlarmEnable8 = true; break;
                case 9: IsAlarmEnable9 = true; break;
                case 10: IsAlarmEnable10 = true; break;
                case 11: IsAlarmEnable11 = true; break;
                case 12: IsAlarmEnable12 = true; break;
                case 13: IsAlarmEnable13 = true; break;
                case 14: IsAlarmEnable14 = true; break;
                case 15: IsAlarmEnable15 = true; break;
                case 16: IsAlarmEnable16 = true; break;
                default: break;
            }
        }
        /// <summary>
        /// Packs the current states back into a word using the same bit positions SetEventFlag
        /// reads; enable switches play no part. Any numbered alarm makes IsAlarm true, so value 8
        /// accompanies every alarm bit. Example: IsMotionDetecting and IsAlarm3 true give 2 + 8 +
        /// 1152921504606846976 = 1152921504606846986. With nothing set, the result is 0.
        /// </summary>
        public ulong GetEventFlag()
        {
            // Starts from zero so only properties that are currently true contribute bits.
            ulong nEventFLAG = 0;
            if (IsAudioDetecting)
                nEventFLAG |= 1;
            if (IsMotionDetecting)
                nEventFLAG |= 2;
            if (IsVideoLoss)
                nEventFLAG |= 4;
            // Reads the stored combined value, which the IsAlarm setter or IsAlarmUpdate wrote
            // last.
            if (IsAlarm)
                nEventFLAG |= 8;
            if (IsPassing)
                nEventFLAG |= 16;
            if (IsEntering)
                nEventFLAG |= 32;
            if (IsExiting)
                nEventFLAG |= 64;
            if (IsIVDetect)
                nEventFLAG |= 128;
            if (IsAppearDisappear)
                nEventFLAG |= 256;
            if (IsSceneChange)
                nEventFLAG |= 512;
            if (IsTracking)
                nEventFLAG |= 1024;
            if (IsFaceDetecting)
                nEventFLAG |= 2048;
            if (IsDefocus)
                nEventFLAG |= 4096;

            // The numbered alarms use the high bits 62 down to 47, matching the table on
            // _IsAlarm1.
            if (IsAlarm1)
                nEventFLAG |= 4611686018427387904;
            if (IsAlarm2)
                nEventFLAG |= 2305843009213693952;
            if (IsAlarm3)
                nEventFLAG |= 1152921504606846976;
            if (IsAlarm4)
                nEventFLAG |= 576460752303423488;
            if (IsAlarm5)
                nEventFLAG |= 288230376151711744;
            if (IsAlarm6)
                nEventFLAG |= 144115188075855872;
            if (IsAlarm7)
                nEventFLAG |= 72057594037927936;
            if (IsAlarm8)
                nEventFLAG |= 36028797018963968;
            if (IsAlarm9)
                nEventFLAG |= 18014398509481984;
            if (IsAlarm10)
                nEventFLAG |= 9007199254740992;
            if (IsAlarm11)
                nEventFLAG |= 4503599627370496;
            if (IsAlarm12)
                nEventFLAG |= 2251799813685248;
            if (IsAlarm13)
                nEventFLAG |= 1125899906842624;
            if (IsAlarm14)
                nEventFLAG |= 562949953421312;
            if (IsAlarm15)
                nEventFLAG |= 281474976710656;
            if (IsAlarm16)
                nEventFLAG |= 140737488355328;
            return nEventFLAG;
        }

        /// <summary>
        /// Only value 8 is looked at. When it is set, IsAlarmEnable becomes true; otherwise nothing
        /// changes, and the numbered alarm enables are never touched. Example: 9 enables it, 4 does
        /// nothing.
        /// </summary>
        public void SetAlarmEventEnable(ulong nEventFlag)
        {
            if ((nEventFlag & 8) == 8) IsAlarmEnable = true;
        }
        /// <summary>
        /// Clears the enable switch for each event or numbered alarm whose bit is set in the word,
        /// using the same layout as SetEventFlag. Clear bits leave their switch as it is, so
        /// repeated calls add up. Example: 2 plus 4611686018427387904 disables motion detection and
        /// alarm 1 and keeps everything else.
        /// </summary>
        public void SetEventDisble(ulong nEventFlag)
        {
            if ((nEventFlag & 1) == 1) IsAudioDetectingEnable = false;            
            if ((nEventFlag & 2) == 2) IsMotionDetectingEnable = false;
            if ((nEventFlag & 4) == 4) IsVideoLossEnable = false;
            // Value 8 clears only IsAlarmEnable; the numbered alarm enables follow their own bits
            // below.
            if ((nEventFlag & 8) == 8) IsAlarmEnable = false;
            if ((nEventFlag & 16) == 16) IsPassingEnable = false;
            if ((nEventFlag & 32) == 32) IsEnteringEnable = false;
            if ((nEventFlag & 64) == 64) IsExitingEnable = false;
            if ((nEventFlag & 128) == 128) IsIVDetectEnable = false;
            if ((nEventFlag & 256) == 256) IsAppearDisappearEnable = false;
            if ((nEventFlag & 512) == 512) IsSceneChangeEnable = false;
            if ((nEventFlag & 1024) == 1024) IsTrackingEnable = false;
            if ((nEventFlag & 2048) == 2048) IsFaceDetectingEnable = false;
            if ((nEventFlag & 4096) == 4096) IsDefocusEnable = false;

            // Alarm enables use the same high-bit positions as the alarm states: 2^62 for alarm 1
            // down to 2^47 for alarm 16.
            if ((nEventFlag & 4611686018427387904) == 4611686018427387904) IsAlarmEnable1 = false;
            if ((nEventFlag & 2305843009213693952) == 2305843009213693952) IsAlarmEnable2 = false;
            if ((nEventFlag & 1152921504606846976) == 1152921504606846976) IsAlarmEnable3 = false;
            if ((nEventFlag & 576460752303423488) == 576460752303423488) IsAlarmEnable4 = false;
            if ((nEventFlag & 288230376151711744) == 288230376151711744) IsAlarmEnable5 = false;
            if ((nEventFlag & 144115188075855872) == 144115188075855872) IsAlarmEnable6 = false;
            if ((nEventFlag & 72057594037927936) == 72057594037927936) IsAlarmEnable7 = false;
            if ((nEventFlag & 36028797018963968) == 36028797018963968) IsAlarmEnable8 = false;
            if ((nEventFlag & 18014398509481984) == 18014398509481984) IsAlarmEnable9 = false;
            if ((nEventFlag & 9007199254740992) == 9007199254740992) IsAlarmEnable10 = false;
            if ((nEventFlag & 4503599627370496) == 4503599627370496) IsAlarmEnable11 = false;
            if ((nEventFlag & 2251799813685248) == 2251799813685248) IsAlarmEnable12 = false;
            if ((nEventFlag & 1125899906842624) == 1125899906842624) IsAlarmEnable13 = false;
            if ((nEventFlag & 562949953421312) == 562949953421312) IsAlarmEnable14 = false;
            if ((nEventFlag & 281474976710656) == 281474976710656) IsAlarmEnable15 = false;
            if ((nEventFlag & 140737488355328) == 140737488355328) IsAlarmEnable16 = false;

        }

        /// <summary>
        /// Listeners attach here after construction; every notifying setter reaches them through
        /// OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes PropertyChanged synchronously, with this object as sender; the null check skips
        /// the call when no handler is attached. Being virtual, a subclass can intercept every
        /// notification this class raises.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
