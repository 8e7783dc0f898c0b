/*
 * Supplies the duration and pretrigger choices for transient recorder comboboxes. It also picks
 * between the default and 400 variants of the waveform and transient duration classes, based on
 * frequency.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
	public class TransientDuration : IDuration
	{
		/// <summary>
		/// Keeps only pretriggers strictly below maxValue. For example, maxValue 5 yields 0, 1 and
		/// 2, and maxValue 0 yields an empty list.
		/// </summary>
		public IList<ComboboxItem> GetPretriggerItems(double maxValue)
		{
			return new[]{
				new ComboboxItem("0", "0"),
				new ComboboxItem("1", "1"),
				new ComboboxItem("2", "2"),
				new ComboboxItem("5", "5"),
				new ComboboxItem("10", "10"),
				new ComboboxItem("20", "20")
			}.Where(x => int.Parse(x.Value.ToString()) < maxValue).ToList();
		}

        public IList<ComboboxItem> GetDurationItems()
		{
			return new[]{ 
					new ComboboxItem("1", "1"),
					new ComboboxItem("2", "2"),
					new ComboboxItem("5", "5"),
					new ComboboxItem("10", "10"),
					new ComboboxItem("20", "20"),
					new ComboboxItem("50", "50")
			};
		}
	}

	internal class WaveformDurationFactory
	{
		public IDuration Get(double frequency)
		{
			// This is an exact equality check: only exactly 400 selects the 400 variant, and any
			// other value, including 399.9, gets the default.
			return frequency == 400
				? new WaveformDuration400()
                : new WaveformDuration();
		}
	}

	internal class TransientDurationFactory
	{
		public IDuration Get(double frequency)
		{
			return frequency == 400
				? new TransientDuration400()
                : new TransientDuration();
		}
	}	
}
