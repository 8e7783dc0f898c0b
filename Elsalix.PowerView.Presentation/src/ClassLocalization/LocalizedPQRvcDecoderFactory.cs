/*
 * Chooses how a PQRvc phase number becomes text, based on the instrument and firmware ids in the
 * file version. The listed instrument and firmware combinations get the bit-mask decoder, and all
 * others get the single-phase decoder.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ClassLocalization
{
	public class LocalizedPQRvcDecoderFactory
	{
		public ILocalizedPQRvcDecoder GetDecoder(FileVersion fileVersion)
		{

			if (fileVersion.InstrumentId == 0x5 || (fileVersion.InstrumentId == 0x3 && fileVersion.FirmwareId >= 0xe) 
														|| (fileVersion.InstrumentId == 0x2 && fileVersion.FirmwareId >= 0xd) 
															|| (fileVersion.InstrumentId == 0x4 && fileVersion.FirmwareId >= 0x2))
			{
				return new LocalizedPQRvcMultiPhaseDecoder();
			}
			else
			{
				return new LocalizedPQRvcPhaseDecoder();
			}
		}

		public class LocalizedPQRvcPhaseDecoder : ILocalizedPQRvcDecoder
		{
			public string GetPhases(PhaseType pType, PQRvc ipRvc)
			{
				return Localization.GetPhase(pType, ipRvc.PhaseNo);
			}
		}


		public class LocalizedPQRvcMultiPhaseDecoder : ILocalizedPQRvcDecoder
		{
			public string GetPhases(PhaseType pType, PQRvc ipRvc)
			{
				var phaseStr = "";

				var phase = ipRvc.PhaseNo;

				for (var i = 0; i < 3; i++)
				{
					// Reads bits 0 to 2 as phases 1 to 3 and joins them with commas. PhaseNo 5
					// (binary 101) gives the names of phases 1 and 3, and 0 gives an empty string.
					if ((phase >> i & 1) == 1)
					{
						if (phaseStr != "")
						{
							phaseStr += ", ";
						}

						phaseStr += Localization.GetPhase(pType, i + 1);
					}
				}

				return phaseStr;
			}
		}
	}
}
