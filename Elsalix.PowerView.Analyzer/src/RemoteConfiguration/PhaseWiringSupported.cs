/*
 * Decides whether a PhaseWiring value may be offered for the instrument in a FileVersion, using
 * its InstrumentId and FirmwareId. o1p is never supported, and any value without its own case is
 * always supported.
 */
using Elsalix.PowerView.Common.Interfaces.Instrumentation;
using Elsalix.PowerView.Common.Interfaces;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
	public class PhaseWiringSupported : IPhaseWiringSupported, ISettingSupported<PhaseWiring>
	{
		private readonly FileVersion _fileVersion;

		public PhaseWiringSupported(FileVersion fileVersion)
		{
			_fileVersion = fileVersion;
		}

		public bool IsSupported(PhaseWiring wiring)
		{
			switch (wiring)
			{
				case PhaseWiring.o1p:
					return false;
				case PhaseWiring.o2w:
					return Is2WSupported();
				case PhaseWiring.o3w:
				case PhaseWiring.all:
					return IsInverterSupported();
				default:
					return true;
			}
		}

		private bool Is2WSupported()
		{
			switch (_fileVersion.InstrumentId)
			{
				// Instrument 1 supports o2w only from firmware 9 on; firmware 8, for example,
				// falls to the next case and returns false. Every other instrument returns true.
				case 1 when _fileVersion.FirmwareId >= 9:
					return true;
				case 1:
					return false;
				default:
					return true;
			}
		}

		private bool IsInverterSupported()
		{
			switch (_fileVersion.InstrumentId)
			{
				// Instrument 2 qualifies only from firmware 7 on, and instruments 4 and 5 at any
				// firmware. All other instruments reach default and return false.
				case 2 when _fileVersion.FirmwareId >= 7:
				case 4:
				case 5:
					return true;
				default:
					return false;
			}
		}
	}
}
