using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Xml;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Internal {
	/// <summary>
	/// Holds one text style (format, brush, angle, rich-text flag) and draws strings with it; the
	/// format and brush it owns are released by Dispose.
	/// </summary>
	public class DrawText:IDisposable {
		public DrawText(DrawText reference, Color clr) {
			fAngle=reference.fAngle;
			fRotateCenter=reference.fRotateCenter;
			// The format is cloned so changing alignment here never changes the reference
			// instance; the brush is new, so only the colour differs.
			fStringFormat=(StringFormat)reference.fStringFormat.Clone();
			fBrush=new SolidBrush(clr);
			fRichText=reference.fRichText;
		}
		/// <summary>
		/// Create a new DrawText instance.
		/// </summary>
		public DrawText(Color color,StringAlignment alignment,StringAlignment lineAlignment,DrawTextStyles styles,int angle) {
			// The angle arrives in tenths of a degree and is negated, so 900 becomes -90 degrees.
			fAngle=-angle/10F;
			fRichText=(styles&DrawTextStyles.RichText)!=0;
			// Only unrotated far-aligned text with RightAlignBug starts from the typographic
			// format, with fit, line limit and no-clip cleared.
			if(alignment==StringAlignment.Far && (styles&DrawTextStyles.RightAlignBug)!=0 && fAngle==0) {
				fStringFormat=new StringFormat(StringFormat.GenericTypographic);
				fStringFormat.FormatFlags&=~(StringFormatFlags.FitBlackBox|StringFormatFlags.LineLimit|StringFormatFlags.NoClip);
			}
			else {
				fStringFormat=new StringFormat();
			}
			fStringFormat.Alignment=alignment;
			fStringFormat.Trimming=StringTrimming.None;
			if(!((styles&DrawTextStyles.NoClipping)==0))
				fStringFormat.FormatFlags|=StringFormatFlags.NoClip;
			// Text wraps only when WordBreak is set and SingleLine is not; otherwise NoWrap is
			// added.
			if(!((styles&DrawTextStyles.SingleLine)==0) || (styles&DrawTextStyles.WordBreak)==0)
				fStringFormat.FormatFlags|=StringFormatFlags.NoWrap;
			fStringFormat.LineAlignment=lineAlignment;
			fBrush=new SolidBrush(color);
		}
		/// <summary>
		/// Create new DrawText instance.
		/// </summary>
		public DrawText(Color color,StringAlignment alignment,StringAlignment lineAlignment) 
			: this(color,alignment,lineAlignment,DrawTextStyles.SingleLine) {
		}

		/// <summary>
		/// Create new DrawText instance.
		/// </summary>
		public DrawText(Color color,StringAlignment alignment,StringAlignment lineAlignment, DrawTextStyles styles) 
			: this(color,alignment,lineAlignment,styles,0) {
		}
		/// <summary>
		/// Create new DrawText instance.
		/// </summary>
		public DrawText(Color color,StringAlignment alignment,StringAlignment lineAlignment, DrawTextStyles style, int angle, bool rotateCenter) 
			: this(color,alignment,lineAlignment,style,angle) {
			fRotateCenter=rotateCenter;
		}

		public void Dispose() {
			if(fStringFormat!=null)
				fStringFormat.Dispose();
			if(fBrush!=null)
				fBrush.Dispose();
			if(fTextFragments!=null)
				fTextFragments.ReleaseFragments();
		}
		
		/// <summary>
		/// An empty clrText keeps the current brush; any other colour uses a temporary brush for
		/// this one call.
		/// </summary>
		public void DrawString(IGraphicsEx gx,Font font,string s,ref Rectangle r,Color clrText) {
			if(!clrText.IsEmpty) {
				SolidBrush saveBrush=fBrush;
				fBrush=new SolidBrush(clrText);
				DrawString(gx,font,s,ref r);
				// The temporary brush is disposed and swapped back only when a brush was saved, so
				// with no saved brush it stays as the current brush.
				if(saveBrush!=null) {
					fBrush.Dispose();
					fBrush=saveBrush;
				}
			} else
				DrawString(gx,font,s,ref r);
		}
		/// <summary>
		/// Line alignment is changed for this call only and restored afterwards.
		/// </summary>
		public void DrawString(IGraphicsEx gx,Font font,string s,ref Rectangle r,StringAlignment newlineAlignment) {
			StringAlignment saveLineAlignment=fStringFormat.LineAlignment;
			fStringFormat.LineAlignment=newlineAlignment;
			DrawString(gx,font,s,ref r);
			fStringFormat.LineAlignment=saveLineAlignment;
		}
		public void DrawString(IGraphicsEx gx,Font font,string s,Point p,StringAlignment newlineAlignment) {
			StringAlignment saveLineAlignment=fStringFormat.LineAlignment;
			fStringFormat.LineAlignment=newlineAlignment;
			DrawString(gx,font,s,p);
			fStringFormat.LineAlignment=saveLineAlignment;
		}
		/// <summary>
		/// Display a text into the gx object with the specified font at the desired location.
		/// The string can be rich text to have mixed styled text (bold, italic, color etc.)
		/// </summary>
		/// <param name="gx">The gx object.</param>
		/// <param name="font">The font to use.</param>
		/// <param name="text">The string.</param>
		/// <param name="pt">The position.</param>
		public void DrawString(IGraphicsEx gx,Font font,string text,Point pt) { 
			// Rich text is drawn as fragments side by side, each in its own font and brush; empty
			// text always takes the plain path.
			if(fRichText && text.Length>0) {
					//	richtext support

					//	scan the text and split it into fragments
					SplitText(text,font,gx);

					//	move the point accordingly to the alignment
					Rectangle rb;
					// The box is placed from the total fragment size with the current alignment,
					// before alignment is forced to Near below.
					GetTextBounds(pt,fTextFragments.GetSize(),out rb);

					//	set our StringFormat to NearLeft alignment
					StringAlignment saveAlignment=fStringFormat.Alignment;
					fStringFormat.Alignment=StringAlignment.Near;

					//	render each fragment
					foreach(RichTextLayout.TextFragment textFragment in fTextFragments) {
						// Every fragment is drawn in a box as wide as itself and rotated around
						// pt, so the pieces turn as one line.
						rb.Width=textFragment.width;
						gx.DrawStringAngle(textFragment.text,textFragment.font,textFragment.brush,rb
							,fStringFormat,fAngle,pt);
						//	offset the horizontal position
						rb.X+=textFragment.width;
					}
					fStringFormat.Alignment=saveAlignment;

					//	dispose all the fragments
					fTextFragments.ReleaseFragments();
					// Fragments are dropped after each draw, so the next call parses the text
					// again.
					fTextFragments=null;
				} else {
				//	normal text
				DrawString(gx,font,fBrush,text,pt);
			}
		}

		 void DrawString(IGraphicsEx gx,Font font,Brush brush,string text,Point pt) {
			if(fAngle!=0)
				gx.DrawStringAngle(text,font,brush,pt,fStringFormat,fAngle);
			else
				gx.DrawString(text,font,brush,pt.X,pt.Y,fStringFormat);
		}
		/// <summary>
		/// Display a text into the gx object with the specified font inside the desired zone.
		/// The string can be rich text to have mixed styled text (bold, italic, color etc.)
		/// </summary>
		public void DrawString(IGraphicsEx gx,Font font,string text,ref Rectangle r) { 
			if(fRichText && text.Length>0) {
					//	rich text support

					//	scan the text and split it into fragments
					SplitText(text,font,gx);

					//	position the point
					Point rotationPoint;
					// An empty rotationPoint means the text is not rotated around the centre, and
					// the fragments are drawn through RenderText.
					if(fAngle!=0 && fRotateCenter) {
						rotationPoint=new Point((r.X+r.Right)/2,(r.Y+r.Bottom)/2);
					} else
						rotationPoint=new Point();

					//	we have to locate the first fragment appropriately
					Rectangle rb=r;
					Size sz=fTextFragments.GetSize();
					rb.Width=sz.Width;
					StringAlignment sa=fStringFormat.Alignment;

					//	shift the first fragment to match the StringAlignment
					switch(sa) {
					case StringAlignment.Center:
						// Centring the run: with r from 10 to 110 and a width of 40, the first
						// fragment starts at (10+110-40)/2 = 40.
						rb.X=(r.X+r.Right-rb.Width)/2;
						break;
					case StringAlignment.Far:
						rb.X=r.Right-rb.Width;
						break;
					}

					//	we have to reposition to NearLeft to paint new fragments
					fStringFormat.Alignment=StringAlignment.Near;

					//	render each fragments
					foreach(RichTextLayout.TextFragment textFragment in fTextFragments) {
						rb.Width=textFragment.width;
						if(rotationPoint.IsEmpty) {
							//	render with alignment
							RenderText(gx,textFragment.font,textFragment.brush,textFragment.text,rb);
						}
						else {
							//	render with rotations
							gx.DrawStringAngle(textFragment.text,textFragment.font,textFragment.brush,rb
								,fStringFormat,fAngle,rotationPoint);
						}
						//	offset the horizontal position
						rb.X+=textFragment.width;
					}
					fStringFormat.Alignment=sa;
					//	release the fragments
					fTextFragments.ReleaseFragments();
					fTextFragments=null;
				} else {
				//	normal text
				RenderText(gx,font,fBrush,text,r);
			}
		}

		 void RenderText(IGraphicsEx gx,Font font,Brush brush,string text,Rectangle r) {
			// Rotating around the centre takes priority; without it a non-zero angle uses the
			// default rotation origin of DrawStringAngle.
			if(fRotateCenter && fAngle!=0) {
				Point center=new Point((r.X+r.Right)/2,(r.Y+r.Bottom)/2);
				gx.DrawStringAngle(text,font,brush,r,fStringFormat,fAngle,center);
				return;
			}
			if(fAngle!=0)
				gx.DrawStringAngle(text,font,brush,r,fStringFormat,fAngle);
			else
				gx.DrawString(text,font,brush,r,fStringFormat);
		}
		/// <summary>
		/// A layout already built for the same text, font and brush is reused; otherwise it is
		/// disposed and the text parsed again.
		/// </summary>
		void SplitText(string text,Font font,IGraphicsEx gx) {
			if(fTextFragments==null)
				fTextFragments=new RichTextLayout(text,fBrush,font,gx);
			else
				if(fTextFragments.GetText()==text && ReferenceEquals(fFragmentsFont,font) && ReferenceEquals(fFragmentsBrush,fBrush))
				return;
			else {
				fTextFragments.ReleaseFragments();
				fTextFragments=new RichTextLayout(text,fBrush,font,gx);
			}
			fFragmentsFont=font;
			fFragmentsBrush=fBrush;
		}
		
		/// <summary>
		/// Returns the bounding rectangle of the string inside the specified rectangle.
		/// </summary>
		public Point[] GetTextBounds(IGraphicsEx gx,Font font,string text,Point pt,out Rectangle boundingRectangle) {
			Size sz;

			// Rich text is measured from its fragment sizes and plain text with MeasureString, so
			// both give the size of what is drawn.
			if(fRichText) {
				//	scan the text and split it into fragments
				SplitText(text,font,gx);
				sz=fTextFragments.GetSize();
			} else
				sz=gx.MeasureString(text,font).ToSize();

			GetTextBounds(pt,sz,out boundingRectangle);

			// For rotated text the corners of the box are turned around pt by the angle; with no
			// rotation null is returned and only boundingRectangle applies.
			if(fAngle != 0) {
				Point [] Points = new Point[4];
				int x = boundingRectangle.Left;
				int y = boundingRectangle.Top;
				int x2 = boundingRectangle.Right;
				int y2 = boundingRectangle.Bottom;

				Points[0] = new Point(x, y);
				Points[1] = new Point(x2, y);
				Points[2] = new Point(x2, y2);
				Points[3] = new Point(x, y2);				
				
				Matrix matrix = new Matrix();
				matrix.Translate(pt.X, pt.Y);
				matrix.Rotate(fAngle);
				matrix.Translate(-pt.X, -pt.Y);
				matrix.TransformPoints(Points);
				matrix.Dispose();

				return Points;
			}
			return null;
		}
		void GetTextBounds(Point pt,Size sz,out Rectangle r) {
			r=new Rectangle(0,0,sz.Width,sz.Height);
			//	X axis
			StringAlignment sa=fStringFormat.Alignment;
			switch(sa) {
			case StringAlignment.Center:
				// Adding 1 before halving rounds up for odd widths, so 7 wide at x 100 starts at
				// 96.
				r.X=pt.X-(sz.Width+1)/2;
				break;
			case StringAlignment.Far:
				r.X=pt.X-sz.Width;
				break;
			default:
				r.X=pt.X;
				break;
			}
			//	Y axis
			sa=fStringFormat.LineAlignment;
			switch(sa) {
			case StringAlignment.Center:
				r.Y=pt.Y-(sz.Height+1)/2;
				break;
			case StringAlignment.Far:
				r.Y=pt.Y-sz.Height;
				break;
			default:
				r.Y=pt.Y;
				break;
			}
		}
		public Color Color 
		{
			get {
				// Throws when the brush has been cleared; the setter recreates it.
				return fBrush.Color;
			}
			set {
				if(fBrush!=null) {
					// An equal colour keeps the existing brush so no new one is made.
					if(fBrush.Color==value)
						return;
					fBrush.Dispose();
				}
				fBrush=new SolidBrush(value);
			}
		}
		
		public StringAlignment Alignment 
		{
			get {
				return fStringFormat.Alignment;
			}
		}
		public StringAlignment LineAlignment 
		{
			get {
				return fStringFormat.LineAlignment;
			}
		}
		public StringFormatFlags FormatFlags 
		{
			get {
				return fStringFormat.FormatFlags;
			}
		}
		/// <summary>
		/// Given a rich text with markup, strip the markup to return a plain text suitable for use with normal (non-rich) text.
		/// </summary>
		public static string RichTextToPlainText(string text) {
			int length = text.Length;
			StringBuilder sb = new StringBuilder(length);
			int position = 0;
			while (position < length)
			{
				char ch = text[position];
				if (ch == '<')
				{
					int tagEnd = text.IndexOf('>', position + 1);
					if (tagEnd < 0)
						break;
					position = tagEnd;
				}
				else
					sb.Append(ch);
				position++;
				
			}
			return sb.ToString();
		}

		public StringTrimming Trimming {
			set { fStringFormat.Trimming=value; }
			get { return fStringFormat.Trimming; }
		}

		StringFormat fStringFormat;
		SolidBrush fBrush;
		float fAngle;
		bool fRotateCenter;
		bool fRichText;
		RichTextLayout fTextFragments;
		Font fFragmentsFont;
		Brush fFragmentsBrush;

		private class RichTextLayout : IEnumerable {
			public RichTextLayout(string text,Brush baseBrush,Font baseFont,IGraphicsEx gx) {
				//	Crude RichText parser
				XmlTextReader xmlr = new XmlTextReader(new System.IO.StringReader("<a>"+text+"</a>"));
				
				Stack stack=new Stack();
				fBaseFont=baseFont;
				fText=text;
				fTextFragments=new ArrayList();
				fSize=new Size(0,0);

				System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

				try {
					while (xmlr.Read()) {
						xmlr.MoveToContent();

						// Tag names are lowered with the invariant culture, so <B> and <b> are the
						// same and the result does not depend on the current culture.
						string s=xmlr.Name.ToLower(culture);

						if(xmlr.IsEmptyElement)
							continue;

						switch(s) {
						// An empty name is a text node; each becomes a fragment in the current
						// font and brush, with its width added and the tallest height kept.
						case "":
							//	We appended <a> and </a> in the string parameter, so XmlTextReader always gives us non-empty elements.
							TextFragment textFragment=new TextFragment();
							textFragment.text=xmlr.Value;
							textFragment.font=baseFont;
							textFragment.brush=baseBrush;
							Size sz=MeasureString(gx.Graphics,textFragment.text,baseFont);
							textFragment.width=sz.Width;
							fTextFragments.Add(textFragment);
							if (sz.Height > fSize.Height)
								fSize.Height = sz.Height;
							fSize.Width+=textFragment.width;
							continue;
						case "font":
							// An end font tag pops the font, then the brush, the reverse of the
							// order they are pushed below.
							if(!xmlr.IsStartElement()) {
								baseFont=(Font)stack.Pop();
								baseBrush=(Brush)stack.Pop();
								continue;
							}

							string color=xmlr.GetAttribute("color");

							// Brush and font are pushed before any attribute is read, so the end
							// tag always finds both, even with no attributes.
							stack.Push(baseBrush);
							stack.Push(baseFont);

							if(color!=null) {
								try {
									Color clr=PersistenceHelper.ParseColor(color);
									baseBrush=new SolidBrush(clr);
								} catch(XmlException) {
								}
							}
							string strFace=xmlr.GetAttribute("face");
							if(strFace==null)
								continue;
							// A face keeps the current point size and style, so it nests inside b,
							// i, s or u.
							baseFont=new Font(strFace,baseFont.SizeInPoints,baseFont.Style);
							continue;
						case "b":
							ApplyStyle(xmlr, stack, ref baseFont, FontStyle.Bold);
							continue;
						case "s":
							ApplyStyle(xmlr, stack, ref baseFont, FontStyle.Strikeout);
							continue;
						case "i":
							ApplyStyle(xmlr, stack, ref baseFont, FontStyle.Italic);
							continue;
						case "u":
							ApplyStyle(xmlr, stack, ref baseFont, FontStyle.Underline);
							continue;
						default:
							continue;
						}
					}
				} catch(XmlException) {
				}

				xmlr.Close();
			}
			/// <summary>
			/// A start tag pushes the current font and adds the style; the end tag pops it back, so
			/// styles nest.
			/// </summary>
			private static void ApplyStyle(XmlTextReader xmlr,Stack stack,ref Font baseFont,FontStyle fontStyle) {
				if(xmlr.IsStartElement()) {
					stack.Push(baseFont);
					baseFont=new Font(baseFont,baseFont.Style|fontStyle);
				} else
					baseFont=(Font)stack.Pop();
			}
			private static Size MeasureString(Graphics gx,string s,Font font) {
				if(s.Length==0)
					return Size.Empty;
				StringFormat format=new StringFormat();
				format.Trimming = StringTrimming.None;
				// The 1000 by 1000 box limits the measured area.
				RectangleF layoutRect=new RectangleF(0,0,1000,1000);
				CharacterRange[] characterRanges=new CharacterRange[1] {new CharacterRange(0,s.Length)};
				Region[] regions=new Region[1];
				format.SetMeasurableCharacterRanges(characterRanges);
				regions=gx.MeasureCharacterRanges(s,font,layoutRect,format);
				RectangleF measureRect1=regions[0].GetBounds(gx);
				// The measured box is rounded up by one pixel in each direction before it is made
				// whole.
				return new Size((int)(measureRect1.Right+1),(int)(measureRect1.Bottom+1));
			}
			public void ReleaseFragments() {
				if(fTextFragments!=null) {
					// Only fonts made from markup are disposed; the font passed in belongs to the
					// caller and is skipped.
					foreach(TextFragment textFragment in fTextFragments)
						if(!ReferenceEquals(textFragment.font,fBaseFont))
							textFragment.font.Dispose();
					fTextFragments=null;
				}
			}
			public Size GetSize() {
				return fSize;
			}
			public string GetText() {
				return fText;
			}
			/// <summary>
			/// Contains information about a text fragment.
			/// </summary>
			public class TextFragment {
				/// <summary>
				/// Text.
				/// </summary>
				public string text;
				/// <summary>
				/// Brush.
				/// </summary>
				public Brush brush;
				/// <summary>
				/// Font.
				/// </summary>
				public Font font;
				/// <summary>
				/// Width of the text fragment.
				/// </summary>
				public int width;
			}
			//	IEnumerable
			IEnumerator IEnumerable.GetEnumerator() {
				return fTextFragments.GetEnumerator();
			}
			readonly Font fBaseFont;
			ArrayList fTextFragments;
			readonly Size fSize;
			readonly string fText;
		}
	}
}
