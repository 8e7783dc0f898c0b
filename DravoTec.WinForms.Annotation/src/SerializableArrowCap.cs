/*
 * Makes a GDI+ adjustable arrow cap persistable. One routine handles both directions: each cap
 * property is copied into a local, passed by reference to the persistence layer, and written back.
 * On save the value passes through unchanged; on load it is replaced by the stored value or the
 * given default.
 */
namespace DravoTec.WinForms.Annotation
{
	using System.Drawing.Drawing2D;
	using DravoTec.WinForms.Internal;

	public sealed class SerializableArrowCap : IPersistable
    {
		/// <summary>
		/// Null until a cap is passed in or serialization runs.
		/// </summary>
		internal AdjustableArrowCap arrowCap;

		public SerializableArrowCap()
		{
        }

		public SerializableArrowCap(AdjustableArrowCap adjustableArrow)
        {
			arrowCap=adjustableArrow;
        }


        void IPersistable.Serialize(bool saving,
			IPersistBase pers)
        {
			if(arrowCap==null)
				arrowCap=new AdjustableArrowCap(5, 5, true);

			// The order of properties here fixes the stored layout, so saving and loading stay in
			// step.
			arrowCap.BaseCap=(LineCap)pers.Serialize("BaseCap",
			    arrowCap.BaseCap, LineCap.Triangle);

			float bin=arrowCap.BaseInset;
			pers.Serialize("BaseInset", ref bin, 1f);
			arrowCap.BaseInset=bin;

			bool ff=arrowCap.Filled;
			pers.Serialize("Filled", ref ff, true);
			arrowCap.Filled=ff;

			float ah=arrowCap.Height;
			pers.Serialize("Height", ref ah, 5f);
			arrowCap.Height=ah;

			float aw=arrowCap.Width;
			pers.Serialize("Width", ref aw, 5f);
			arrowCap.Width=aw;
            
			float mi=arrowCap.MiddleInset;
			pers.Serialize("MiddleInset", ref mi, 0f);
			arrowCap.MiddleInset=mi;

			arrowCap.StrokeJoin=(LineJoin)pers.Serialize("StrokeJoin",
				arrowCap.StrokeJoin, LineJoin.Miter);

			float wc=arrowCap.WidthScale;
            pers.Serialize("WidthScale", ref wc, 1f);
			arrowCap.WidthScale=wc;
		}
    }
}
