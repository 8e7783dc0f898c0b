/*
 * Fixed set of four recorder kinds, each a singleton of a nested subclass that holds only an
 * integer value from 1 to 4 and a display name; unlike RecordType, it maps to no other type.
 */
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.V3.Common.Enumeration
{
    public abstract class RecorderType : EnumerationBase<RecorderType>
    {
        /// <summary>
        /// Protected rather than private, so subclasses declared outside this class can also derive
        /// and add kinds.
        /// </summary>
        protected RecorderType(int value, string displayName) : base(value, displayName) { }

        public static readonly RecorderType General = new GeneralRecorder();
        public static readonly RecorderType WaveForm = new WaveRecorder();
        public static readonly RecorderType Transients = new TransientsRecorder();
        public static readonly RecorderType Emeter = new EmeterRecorder();

        private class GeneralRecorder : RecorderType
        {
            public GeneralRecorder() : base(1, "General recorder") { }
        }

        private class WaveRecorder : RecorderType
        {
            public WaveRecorder() : base(2, "Wave form recorder") { }
        }

        private class TransientsRecorder : RecorderType
        {
            public TransientsRecorder() : base(3, "Transients recorder") { }
        }

        private class EmeterRecorder : RecorderType
        {
            public EmeterRecorder() : base(4, "Emeter recorder") { }
        }

    }
}
