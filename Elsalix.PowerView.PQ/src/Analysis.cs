/*
 * Bundles analysis helpers: a value record for one delta, an adapter that lets a signalling event
 * be rescaled and described like a measured quantity, and a provider that picks a phase-type rule
 * from the wiring. The adapter reads and writes the wrapped event directly, so rescaling or
 * changing the prefix through it changes that event.
 */
using System;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
	/// <summary>
	/// Only MaxPositiveError can change after construction; index, value and threshold are fixed by
	/// the constructor.
	/// </summary>
	public class DeltaInfo
	{
		#region Properties

		public int OriginalIndex { get; private set; }
		public float Value { get; private set; }
		public float MaxThreshold { get; private set; }
		public double MaxPositiveError { get; set; }
		#endregion Properties

		#region Constructors

		public DeltaInfo(int originalIndex, float value, float maxTreshHold, double maxPositiveError)
		{
			OriginalIndex = originalIndex;
			Value = value;
			MaxPositiveError = maxPositiveError;
			MaxThreshold = maxTreshHold;
		}

		/// <summary>A delta with no threshold and no error (as the other callers pass 0, 0).</summary>
		public DeltaInfo(int originalIndex, float value) : this(originalIndex, value, 0, 0)
		{
		}

		#endregion Constructors
	}

    /// <summary>
    /// Forwards each member to the wrapped event and caches nothing, so every property read
    /// reflects the event's current fields.
    /// </summary>
    public class PQSignallingEventUnitPrefixRecaler : ISupportUnitPrefixScaling, ISupportQuantityUnit, ISupportQuantityInfo
    {
        private readonly PQSignallingEvent _event;

        public PQSignallingEventUnitPrefixRecaler(PQSignallingEvent e)
        {
            _event = e;
        }

        /// <summary>
        /// Multiplies the stored value in place, e.g. 230 with factor 0.001 becomes 0.23; calling
        /// it twice applies the factor twice.
        /// </summary>
        public void Rescale(double scaleFactor)
        {
            _event.RecordedValue *= scaleFactor;
        }

        /// <summary>
        /// Maximum and average both report the one recorded value with no absolute taken, so a
        /// negative value stays negative.
        /// </summary>
        public double MaxAbsoluteValue => _event.RecordedValue;

        public void ChangePrefix(UnitPrefix unitPrefix)
        {
            _event.UnitPrefix = unitPrefix;
        }

        [XmlIgnore]
        public double AvgAbsoluteValue => _event.RecordedValue;

        /// <summary>
        /// The quantity is always reported as Voltage, with the event's own phase type and phase
        /// number.
        /// </summary>
        public QuantityInfo QuantityInfo => new QuantityInfo(QuantityType.Voltage, _event.PhaseType, _event.PhaseNo);

        public UnitInfo UnitInfo => new UnitInfo(_event.Unit, _event.UnitPrefix);
    }

	public class QuantityBasedPhaseLogicProvider
	{
		/// <summary>
		/// Voltage harmonics and THD count as line quantities; current harmonics, THD and TDD count
		/// as phase quantities; any other type throws.
		/// </summary>
		public class QuantityBasedLineLogic : IPhaseLogic
		{
			#region IPhaseLogic Members

			public PhaseType GetPhase(QuantityType qType)
			{
				switch (qType)
				{
					case QuantityType.VoltageHarmonic:
					case QuantityType.VoltageTHD:
						return PhaseType.Line;
					case QuantityType.CurrentHarmonic:
					case QuantityType.CurrentTHD:
					case QuantityType.CurrentTDD:
						return PhaseType.Phase;
					default:
						throw new NotImplementedException("Quantity type not supported");
				}
			}

			#endregion IPhaseLogic Members
		}

		public class PhaseLogic : IPhaseLogic
		{
			#region IPhaseLogic Members

			/// <summary>
			/// Every listed quantity is per phase; the relative harmonics and THDf/THDi kinds are the ones Reporting's
			/// LANRIMEX harmonic table reads. Any other quantity type throws.
			/// </summary>
			public PhaseType GetPhase(QuantityType qType)
			{
				switch (qType)
				{
					case QuantityType.VoltageHarmonic:
					case QuantityType.VoltageTHD:
					case QuantityType.HarmVoltRelative:
					case QuantityType.ThdfThdR:
						return PhaseType.Phase;
					case QuantityType.CurrentHarmonic:
					case QuantityType.CurrentTHD:
					case QuantityType.CurrentTDD:
					case QuantityType.HarmCurrRelative:
					case QuantityType.ThdiThdC:
						return PhaseType.Phase;
					default:
						throw new NotImplementedException("Quantity type not supported");
				}
			}

			#endregion IPhaseLogic Members
		}

		/// <summary>
		/// ThreeWire, Aron and Inverter3W get the line-based rule and every other wiring gets
		/// PhaseLogic; a new rule object is built on each call.
		/// </summary>
		public IPhaseLogic GetLogic(PhaseWiring wiring)
		{
			switch (wiring)
			{
				case PhaseWiring.ThreeWire:
				case PhaseWiring.Aron:
				case PhaseWiring.Inverter3W:
					return new QuantityBasedLineLogic();

				default:
					return new PhaseLogic();
			}
		}
	}
}
