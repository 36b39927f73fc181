/*
 * Wraps a Layout as a bindable list item: its Name and Uuid are copied into properties that raise
 * change notifications through ModelBase, Time is set separately, and the Layout reference is
 * dropped on dispose.
 */
using CommonLib;
using CommonLib.Channels;
using System;
using VMM.Common;

namespace VMM.Model
{
    public class MonitorLayoutItemModel : ModelBase
    {

        private String _name;
        public Layout Unit { get; set; }
        public String Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
                OnPropertyChanged("Name");
            }
        }
        private System.Guid _uid;
        public System.Guid UID
        {
            get
            {
                return this._uid;
            }
            set
            {
                this._uid = value;
                OnPropertyChanged("UID");
            }
        }
        private int _time;
        public int Time
        {
            get { return this._time; }
            set
            {
                // Every set raises "Time", even when the value is unchanged.
                this._time = value;
                OnPropertyChanged("Time");
            }
        }
        /// <summary>
        /// With a null unit, Unit and Name stay null and UID stays Guid.Empty; otherwise Name and
        /// UID are copied once here and not read from Unit again.
        /// </summary>
        public MonitorLayoutItemModel(Layout unit)
        {
            if (unit != null)
            {
                this.Unit = unit;
                this.Name = unit.Name;
                this.UID = unit.Uuid;
            }
        }

        protected override void OnDispose()
        {
            // Only the Layout reference is released; Name, UID and Time keep their values.
            this.Unit = null;
        }
    }
}
