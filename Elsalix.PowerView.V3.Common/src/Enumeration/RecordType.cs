/*
 * Fixed set of seven record kinds, each a singleton of a private nested subclass that carries an
 * integer value and display name and maps the kind to a main type and sub type from the PQ
 * library.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Enumeration
{
    public abstract class RecordType : EnumerationBase<RecordType>
    {
        /// <summary>
        /// Private, so only the nested classes below can derive and no other record kinds can be
        /// created.
        /// </summary>
        private RecordType(int value, string displayName) : base(value, displayName) { }

        public abstract RecordMainType GetMainType();
        public abstract RecordSubType GetSubType();

        /// <summary>
        /// Values in declaration order run 1, 5, 2, 6, 3, 7, 8, so a kind's value differs from its
        /// position and 4 is not used.
        /// </summary>
        public static readonly RecordType General = new GeneralType();
        public static readonly RecordType Transients = new TransientsType();
        public static readonly RecordType WaveForm = new WaveFormType();
        public static readonly RecordType Snapshot = new SnapshotType();
        public static readonly RecordType Inrush = new InrushType();
        public static readonly RecordType InrushXt = new InrushXtType();
        public static readonly RecordType Emeter = new EmeterType();

        /// <summary>
        /// Trending main type covers General, Inrush and InrushXt; WaveformSnapshotSignaling (the
        /// event kind) covers Transients, WaveForm and Snapshot; Emeter maps to itself.
        /// </summary>
        private class GeneralType : RecordType
        {
            public GeneralType() : base(1, "General") { }
            public override RecordMainType GetMainType() => RecordMainType.Trending;
            public override RecordSubType GetSubType() => RecordSubType.General;
        }

        private class TransientsType : RecordType
        {
            public TransientsType() : base(5, "Transients") { }
            public override RecordMainType GetMainType() => RecordMainType.WaveformSnapshotSignaling;
            public override RecordSubType GetSubType() => RecordSubType.Transient;
        }

        private class WaveFormType : RecordType
        {
            public WaveFormType() : base(2, "WaveForm") { }
            public override RecordMainType GetMainType() => RecordMainType.WaveformSnapshotSignaling;
            /// <summary>
            /// WaveForm maps to the Triggered sub type, not to one named after it.
            /// </summary>
            public override RecordSubType GetSubType() => RecordSubType.Triggered;
        }

        private class SnapshotType : RecordType
        {
            /// <summary>
            /// Transients, WaveForm and Snapshot differ only in value, display name and sub type,
            /// so anything that groups by main type treats them alike.
            /// </summary>
            public SnapshotType() : base(6, "Snapshot") { }
            public override RecordMainType GetMainType() => RecordMainType.WaveformSnapshotSignaling;
            public override RecordSubType GetSubType() => RecordSubType.Snapshot;
        }

        private class InrushType : RecordType
        {
            public InrushType() : base(3, "Inrush") { }
            public override RecordMainType GetMainType() => RecordMainType.Trending;
            public override RecordSubType GetSubType() => RecordSubType.Inrush;
        }

        private class InrushXtType : RecordType
        {
            public InrushXtType() : base(7, "InrushXt") { }
            public override RecordMainType GetMainType() => RecordMainType.Trending;
            /// <summary>
            /// Likewise General, Inrush and InrushXt can be told apart only by sub type, value or
            /// display name.
            /// </summary>
            public override RecordSubType GetSubType() => RecordSubType.InrushXt;
        }

        private class EmeterType : RecordType
        {
            public EmeterType() : base(8, "Emeter") { }
            public override RecordMainType GetMainType() => RecordMainType.Emeter;
            public override RecordSubType GetSubType() => RecordSubType.Emeter;
        }

    }
}
