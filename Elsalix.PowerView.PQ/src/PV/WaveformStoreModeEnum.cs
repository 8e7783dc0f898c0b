/*
 * Lists waveform storage modes; NONE is 0, the enum's default value.
 */
namespace Elsalix.PowerView.PQ.PV
{
	public enum WaveformStoreModeEnum
	{
		SINGLE = 1,
	 	CONTINUOUS = 2,
		NONE = 0
	}
}
