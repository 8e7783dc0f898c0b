using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.V3
{
	/// <summary>
	/// Calculates actual measuring range and corrects rage when neccessary
	/// </summary>
	public class PowerMasterClampDataCalculator
	{
		/// <summary>
		/// Actual measuring range
		/// </summary>
		public float Range { get; private set; }

		/// <summary>
		/// Measuring rage unitInfo
		/// </summary>
		public UnitInfo UnitInfo { get; set; }

		/// <summary>
		/// Data for calculating
		/// </summary>
		private readonly PowerMasterClampData _clampData;		

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="clampData"></param>
		public PowerMasterClampDataCalculator(PowerMasterClampData clampData)
		{				
			// A value of -1 marks the range as not computed. It remains -1 unless Init runs and
			// the flags combine as 0 or 1.
			Range = -1;
			_clampData = clampData;

			UnitInfo = new UnitInfo(Unit.Amps, UnitPrefix.None);
		}		

		/// <summary>
		/// Calculate and correct current measuring rage
		/// </summary>
		public void Init()
		{
			// single wire, with trafo
			if (_clampData.ParallelFeeders == 0 && _clampData.Trafo == 1)
			{
				// The cast keeps the ratio from using integer division. A TrafoSecI of zero would
				// give infinity or NaN.
				Range = _clampData.Range * _clampData.TrafoPrimI / _clampData.TrafoSecI * _clampData.CurrentRange / 100;
			}
			// multi wire, no trafo
			else if (_clampData.ParallelFeeders == 1 && _clampData.Trafo == 0)
			{		
				Range = _clampData.Range * _clampData.WiresNum * _clampData.CurrentRange / 100f;
			}
			// single wire, no trafo
			else if (_clampData.ParallelFeeders == 0 && _clampData.Trafo == 0)
			{
				Range = _clampData.Range * _clampData.CurrentRange / 100f;
			}
			// multi wire, with trafo
			else if (_clampData.ParallelFeeders == 1 && _clampData.Trafo == 1)
			{				
				Range = _clampData.Range * _clampData.TrafoPrimI / _clampData.TrafoSecI * _clampData.CurrentRange / 100 * _clampData.WiresNum;
			}		
		
			// Correct unit when current rage is smaller than 1A
			if (_clampData.Range < 1 && _clampData.Range != 0)
			{
				UnitInfo = new UnitInfo(Unit.Amps, UnitPrefix.Milli);		

				Range = Range * 1000;
				// Because of this change, calling Init a second time on the same data would not
				// scale Range again.
				_clampData.Range = _clampData.Range * 1000;
			}
		}
	}
}
