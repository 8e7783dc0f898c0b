/*
 * Holds the recorder state of a remote configuration: the current recorder, its status, the last
 * record number, and one settings object for each of the general, transient, inrush and waveform
 * recorders. Each setter raises a change notification only when the new value differs from the
 * stored one. For the four recorder objects, the setter moves the PropertyChanged handler from the
 * old object to the new one. Each handler re-raises the inner change under the recorder's property
 * name, so a listener on this object also hears about edits inside any recorder. The constructor
 * creates all four recorders through their setters, which attaches those handlers from the start.
 */
using ComponentModel = System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.RemoteConfiguration.Data.Recorders;

namespace Elsalix.PowerView.RemoteConfiguration.Data
{
    public class RecordersData : NotifyPropertyChangedBase
    {
        private RecorderType _currentRecorder;
        private RecorderStatus _recorderStatus;
        private int _lastRecordNumber;
        private GeneralRecorder _general;
        private TransientRecorder _transient;
        private InrushRecorder _inrush;
        private WaveformRecorder _waveform;

        public RecordersData()
        {
            // Assigning through the properties rather than the fields is what attaches the
            // forwarding handlers; writing the fields directly would leave inner changes
            // unreported.
            General = new GeneralRecorder();
            Transient = new TransientRecorder();
            Waveform = new WaveformRecorder();
            Inrush = new InrushRecorder();
        }

        public RecorderType CurrentRecorder
        {
            get { return this._currentRecorder; }
            set
            {
                // Assigning the same value again raises no event.
                if (value != this._currentRecorder)
                {
                    this._currentRecorder = value;
                    this.OnPropertyChanged("CurrentRecorder");
                }
            }
        }

        public RecorderStatus RecorderStatus
        {
            get { return this._recorderStatus; }
            set
            {
                if (value != this._recorderStatus)
                {
                    this._recorderStatus = value;
                    this.OnPropertyChanged("RecorderStatus");
                }
            }
        }

        public int LastRecordNumber
        {
            get { return this._lastRecordNumber; }
            set
            {
                if (value != this._lastRecordNumber)
                {
                    this._lastRecordNumber = value;
                    this.OnPropertyChanged("LastRecordNumber");
                }
            }
        }

        public GeneralRecorder General
        {
            get { return this._general; }
            set
            {
                if (value != this._general)
                {
                    // Detach from the outgoing recorder first; otherwise its later changes would
                    // still be forwarded as if they belonged to the current General.
                    if(this._general != null)
                    {
                        this._general.PropertyChanged -= _general_PropertyChanged;
                    }

                    this._general = value;

                    // Null is accepted: the field is cleared and no handler is attached, but the
                    // General change is still raised.
                    if (this._general != null)
                    {
                        this._general.PropertyChanged += _general_PropertyChanged;
                    }
                        

                    this.OnPropertyChanged("General");
                }
            }
        }

        /// <summary>
        /// Forwards a change inside the General recorder by raising a notification that carries
        /// both "General" and the inner property name, through the two-argument overload of the
        /// base class.
        /// </summary>
        private void _general_PropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("General", e.PropertyName);
        }

        public TransientRecorder Transient
        {
            get { return this._transient; }
            set
            {

                // Same pattern as General: unhook the old Transient, store the new one, hook it if
                // it is not null, then announce the replacement.
                if (value != this._transient)
                {
                    if (this._transient != null)
                    {
                        this._transient.PropertyChanged -= _transient_PropertyChanged;
                    }

                    this._transient = value;

                    if (this._transient != null)
                    {
                        this._transient.PropertyChanged += _transient_PropertyChanged;
                    }

                    this.OnPropertyChanged("Transient");
                }
            }
        }

        private void _transient_PropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("Transient", e.PropertyName);
        }

        public InrushRecorder Inrush
        {
            get { return this._inrush; }
            set
            {

                // Inrush follows the same unhook, store, hook and notify order.
                if (value != this._inrush)
                {
                    if (this._inrush != null)
                    {
                        this._inrush.PropertyChanged -= _inrush_PropertyChanged;
                    }

                    this._inrush = value;

                    if (this._inrush != null)
                    {
                        this._inrush.PropertyChanged += _inrush_PropertyChanged;
                    }

                    this.OnPropertyChanged("Inrush");
                }
            }
        }

        private void _inrush_PropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("Inrush", e.PropertyName);
        }

        public WaveformRecorder Waveform
        {
            get { return this._waveform; }
            set
            {

                // Waveform follows the same order, so a replaced waveform recorder stops
                // forwarding its changes here.
                if (value != this._waveform)
                {
                    if (this._waveform != null)
                    {
                        this._waveform.PropertyChanged -= _waveform_PropertyChanged;
                    }

                    this._waveform = value;

                    if (this._waveform != null)
                    {
                        this._waveform.PropertyChanged += _waveform_PropertyChanged;
                    }

                    this.OnPropertyChanged("Waveform");
                }
            }
        }

        private void _waveform_PropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("Waveform", e.PropertyName);
        }

        
    }
}
