/*
 * Represents a device identified by an immutable Guid, which also supplies its string form and
 * hash code. Instances come only from the internal factory, and property changes are reported to
 * subscribers through PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Intel.STC.Api {
    public class STCDevice : INotifyPropertyChanged, ISTCGuidObject {
        // The event that all objects need to track.
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached, passing the changed property's name.
        /// </summary>
        private void NotifyPropertyChanged(String info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private readonly Guid _id;
        private String _name;

        public override string ToString() {
            return this._id.ToString();
        }

        /// <summary>
        /// Two devices with the same Guid hash alike.
        /// </summary>
        public override int GetHashCode() {
            return this._id.GetHashCode();
        }
        
        public Guid Id {
            get { return this._id; }
        }

        /// <summary>
        /// Each call returns a new instance, even for a Guid already used.
        /// </summary>
        internal static STCDevice getDevice(Guid deviceId) {
            return new STCDevice(deviceId);
        }

        private STCDevice(Guid deviceId) {
            this._id = deviceId;
        }
    }
}
