/*
 * Holds a stream and, on Rewind, returns it seeked back to offset zero so it can be read again
 * from the start.
 */
using System;
using DravoTec.WinForms;

namespace DravoTec.WinForms.Annotation
{
	[Serializable()]
	internal class StreamRewinder
	{
		internal System.IO.Stream Source;

		public StreamRewinder(System.IO.Stream source)
		{
			this.Source = source;
		}

		public System.IO.Stream Rewind()
		{
			// With a null source, the seek is skipped and null is returned.
			if( this.Source != null )
				this.Source.Seek( 0, System.IO.SeekOrigin.Begin );
			return this.Source;
		}
	}
}
