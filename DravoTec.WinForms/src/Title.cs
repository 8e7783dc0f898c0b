/*
 * A chart title that holds its text, colors, font, alignment and dock side, measures itself so
 * layout can reserve room, paints itself, and offers an in-place TextBox editor. Colors and font
 * fall back to m_ambientDisplay, which either SetAmbient overload sets. Only the IAmbient overload
 * also sets m_ambientLink, which commands and editing need. CalculateLayout reserves the unrotated
 * height, Paint carves its rectangle from rectAreas and stores it in m_rcTitle, and
 * ShowInplaceEditor later places the text box over that rectangle. Setters that change size (text,
 * font, spacing, indentation) call UpdateMargin, while color, alignment and rich-text setters only
 * call Repaint.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Represents a title of a chart.
	/// </summary>
	[DefaultProperty("Text")]
	public class Title : System.MarshalByRefObject, IRequiresAmbient, IRequiresFrameAmbient, IPersistable, IUIObject, IRequiresIndex, System.IDisposable
	{
		/// <summary>
		/// Default separation and indentation in logical units; they also act as the serialization
		/// defaults and the DefaultValue of Separation and Indentation, so the three must stay in
		/// step.
		/// </summary>
		const int Factor_Separation = 2;
		const int Factor_Indentation = 0;

		#region construction
		/// <summary>
		/// Initializes a new instance of the <see cref="Title"/> class.
		/// </summary>
		public Title()
		{
			// Both colors start out following the ambient element colors until a value is Set,
			// which is what the ShouldSerialize methods test through IsFromAmbient.
			m_colorText = new AmbientColor( ElementColor.TextColor );
			m_colorFill = new AmbientColor( ElementColor.FillColor );
			m_font = new AmbientFont();
			m_dock = DockArea.Top;
			// The current and default alignments all start as Center; ShouldSerializeAlignment,
			// ShouldSerializeLineAlignment and Serialize compare against the defaults.
			m_alignment = m_alignmentDefault = m_lineAlignment = m_lineAlignmentDefault = StringAlignment.Center;
			// IgnoreYAxis is set initially, so Paint does not stretch the title to the plot-area
			// span unless this flag is cleared.
			m_flags = AdornmentFlags2.IgnoreYAxis;
			m_nSeparation = Factor_Separation;
			m_nIndentation = Factor_Indentation;
			// Stays -1 until SetIndex is called; it appears in the "T,<index>" prefix from
			// GetString.
			m_index = -1;
		}

		/// <summary>
		/// Only the font holder is disposed; the color holders and any in-place editor are left as
		/// they are.
		/// </summary>
		void System.IDisposable.Dispose()
		{
			m_font.Dispose();
		}
		#endregion construction

		#region attributes
		/// <summary>
		/// The same object serves as both link and display ambient; an existing Link is
		/// re-initialized against it, and the margin is refreshed because the ambient font can
		/// change the measured size.
		/// </summary>
		void IRequiresAmbient.SetAmbient( IAmbient ambient )
		{
			m_ambientLink = ambient;
			m_ambientDisplay = ambient;
			if ( m_link != null )
				m_link.Init( this, ambient );
			UpdateMargin();
		}

		/// <summary>
		/// With only a frame ambient, m_ambientLink is cleared, so GetCommandMenu returns -1 and
		/// BeginEdit does nothing.
		/// </summary>
		void IRequiresFrameAmbient.SetAmbient(IFrameAmbient ambient)
		{
			m_ambientLink = null;
			m_ambientDisplay = ambient;
			UpdateMargin();
		}

		/// <summary>
		/// Used for both reading and writing: each persist.Serialize call returns the value to
		/// keep, and that value is assigned back to the field. Nothing happens unless FileContents
		/// includes at least one of the listed groups.
		/// </summary>
		void IPersistable.Serialize( bool bWrite, IPersistBase persist )
		{
			FileContents fc = (FileContents)persist.FileContents;
			if ( ( fc &
				( FileContents.ColorsAndStyles
				| FileContents.Text
				| FileContents.Fonts
				| FileContents.General
				| FileContents.TitlesText ) ) != 0 )
			{
				if ( ( fc & FileContents.General ) != 0 )
				{
					m_dock =
						(DockArea)persist.Serialize( "Dock", m_dock, DefaultDock );
					m_alignment =
						(StringAlignment)persist.Serialize( "Alignment", m_alignment, m_alignmentDefault );
					m_lineAlignment =
						(StringAlignment)persist.Serialize( "LineAlignment", m_lineAlignment, m_lineAlignmentDefault );
					m_link = Link.SerializeLink( persist, m_link );
					// For Duplicate persistence, only two flag bits are stored as separate named
					// values; otherwise the whole flags word is stored with IgnoreYAxis as its
					// default.
					if ( ( (uint)persist.Flags & (uint)PersFlags.Duplicate ) != 0 )
					{
						m_flags = (AdornmentFlags2)PersistenceHelper.SerializeFlag( persist, "PlotAreaOnly", (uint)m_flags, 1u, true, true );
						m_flags = (AdornmentFlags2)PersistenceHelper.SerializeFlag( persist, "RichText", (uint)m_flags, (uint)AdornmentFlags2.RichText, false, true );
					}
					else
					{
						m_flags = (AdornmentFlags2)persist.Serialize( "Flags", m_flags, AdornmentFlags2.IgnoreYAxis );
					}
					persist.Serialize( "Indentation", ref m_nIndentation, Factor_Indentation );
					persist.Serialize( "Separation", ref m_nSeparation, Factor_Separation );
				}
				// The text is stored when either Text or TitlesText is requested.
				if ( ( fc & ( FileContents.Text | FileContents.TitlesText ) ) != 0 )
				{
					persist.Serialize( "Text", ref m_text );
				}
				if ( ( fc & FileContents.ColorsAndStyles ) != 0 )
				{
					m_colorText.Serialize( "TextColor", persist );
					m_colorFill.Serialize( "BackColor", persist );
				}
				if ( ( fc & FileContents.Fonts ) != 0 )
				{
					m_font.Serialize( "Font", persist );
				}
			}
		}

		void IRequiresIndex.SetIndex( int nIndex )
		{
			m_index = nIndex;
		}
		#endregion

		#region implementation of IUIObject
		HitType DravoTec.WinForms.Internal.IHitTestElement.HitType
		{
			get
			{
				return HitType.Titles;
			}
		}

		object DravoTec.WinForms.Internal.IHitTestElement.ContextData
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// EditTitle is disabled for rich text because the in-place editor is a plain TextBox.
		/// Without a link ambient no menu is offered and -1 is returned.
		/// </summary>
		int IUIObject.GetCommandMenu()
		{
			if ( m_ambientLink != null )
			{
				m_ambientLink.GetCommand( CommandId.EditTitle ).Enabled = !this.RichText;
				return 36;
			}
			return -1;
		}

		void IUIObject.OnCommandEvent( object sender, CommandsEventArgs e, ref bool refreshAmbiences )
		{
		    // Handled commands return early; falling out of the switch marks the event as
		    // unhandled through e.bContinue.
		    switch ( (CommandId)e.nID )
		    {
		        case CommandId.EditTitle:
		            {
                        refreshAmbiences = false;
                        BeginEdit();
                        return;
		            }
		        case CommandId.TextColor:
		            {
                        Color cl = this.TextColor;
				        // The palette entry is chosen by e.nID2, and the alpha of the current text
				        // color is kept.
				        this.TextColor = PersistenceHelper.ApplyAlpha( cl.A, m_ambientLink.GetPaletteColor(e.nID2) );
				        return;
		            }
		        case CommandId.Font:
		            {
                        // PersistenceHelper.SetFont receives refreshAmbiences by reference and may
                        // change it.
                        Font = PersistenceHelper.SetFont( Font, ref refreshAmbiences );
				        return;
		            }
		    }
            e.bContinue = true; // not handled
        }

		/// <summary>
		/// For Text, rich text is reduced to plain text. For AdornmentPrefix with no owner the
		/// result is "T,&lt;index&gt;", for example "T,2" at index 2. With an owner it is "t,0,"
		/// followed by the owner's prefix, for example "t,0,T,1".
		/// </summary>
		string IUIObject.GetString( UIString id )
		{
		    switch ( id )
		    {
		        case UIString.Text:
		            {
				        if ( RichText )
				        {
				            return DrawText.RichTextToPlainText( m_text );
				        }
				        return m_text;
		            }
		        case UIString.AdornmentPrefix:
		            {
				        if ( m_owner == null )
				        {
				            return string.Format( CultureInfo.InvariantCulture, "{0},{1}", 'T', m_index );
				        }
				        else
				        {
				            return string.Format( CultureInfo.InvariantCulture, "{0},0,{1}", 't', m_owner.GetString( UIString.AdornmentPrefix ) );
				        }
		            }
		    }
		    return null;
		}

		object IUIObject.GetValue( UIValue id )
		{
		    switch ( id )
		    {
		        case UIValue.Link:
		            {
                        return m_link;
		            }
		        case UIValue.TextColor:
		            {
                        return TextColor;
		            }
		        case UIValue.FillColor:
		            {
                        return BackColor;
		            }
		    }
		    return null;
		}

		bool IUIObject.MouseTrack( int x, int y )
		{
			return false;
		}
		#endregion implementation of IUIObject

		#region inplace editor handling
		/// <summary>
		/// Escape first puts the committed Text back into the box, so when focus leaves and
		/// TextBoxLostFocus runs, the old text is what gets written back. Return just moves focus
		/// away, which keeps the typed text.
		/// </summary>
		void TextBoxKeyDown( object o, KeyEventArgs e )
		{
			TextBox textBox = (TextBox)o;
			if ( e.KeyCode == Keys.Escape )
			{
				textBox.Text = this.Text;
				m_ambientLink.SetFocus();
			}
			else if ( e.KeyCode == Keys.Return )
				m_ambientLink.SetFocus();
		}

		/// <summary>
		/// Commits the box text, with an empty box stored as null rather than "". The handlers
		/// stored in fields are then detached, and the box is hidden and removed from its parent.
		/// AfterUserChange fires only when the text changed or BeginEdit inserted a placeholder.
		/// </summary>
		void TextBoxLostFocus( object o, EventArgs e )
		{
			TextBox textBox = (TextBox)o;
			string newText = textBox.Text;
			if ( !m_bFirstModified && ( newText != this.Text ) )
				m_bFirstModified = true;
			string text = null;
			if ( newText.Length > 0 )
				text = newText;
			this.Text = text;
			try
			{
				// Removal uses the same delegate instances that ShowInplaceEditor attached; new
				// delegates would not detach them. Security exceptions are swallowed so cleanup
				// carries on.
				textBox.LostFocus -= m_LostFocusHandler;
				textBox.KeyDown -= m_KeyDownHandler;
			}
			catch (System.Security.SecurityException)
			{
			}
			m_ambientLink.SetFocus();

			// textbox cleanup
			try
			{
				textBox.Hide();
				textBox.Parent.Controls.Remove( textBox );
			}
			catch (System.Security.SecurityException)
			{
			}
			if ( m_bFirstModified )
			{
				m_ambientLink.AfterUserChange();
				m_bFirstModified = false;
			}
		}

		/// <summary>
		/// For an empty title, the string table entry "Title" is inserted as a placeholder and the
		/// edit counts as a change. parent.Update() processes pending paints, so m_rcTitle can
		/// reflect the placeholder before the editor is placed.
		/// </summary>
		internal void BeginEdit()
		{
			if ( m_ambientLink == null )
				return;
			Control parent = (Control)((IContainerX)m_ambientLink).Window;
			if ( string.IsNullOrEmpty( m_text ) )
			{
				this.Text = m_ambientLink.GetStringFromTable( "Title" );
				m_bFirstModified = true;
				parent.Update();
			}

			ShowInplaceEditor( parent );
		}

		/// <summary>
		/// Builds a bordered TextBox that copies the title's text, colors and font, gives it focus,
		/// selects all, and wires up the key and focus handlers.
		/// </summary>
		void ShowInplaceEditor( Control parent )
		{
			bool bVertical = this.IsVertical;
			TextBox textBox = new TextBox();
            textBox.Text = m_text;
			textBox.BorderStyle = BorderStyle.FixedSingle;

			textBox.ForeColor = this.TextColor;
			Color backColor = this.BackColor;
			try
			{
				// A back color with alpha below 255 is replaced by the ambient Background color,
				// because a TextBox cannot show a translucent back color.
				if ( backColor.A != 255 )
					backColor = ( (IAmbientDisplay)m_ambientDisplay ).GetElementColor( ElementColor.Background );
				textBox.BackColor = backColor;
			}
			catch (System.Security.SecurityException)
			{
			}

			// Far alignment switches the box to right-to-left; other alignments inherit from the
			// parent.
			textBox.RightToLeft = ((m_alignment == StringAlignment.Far) ? RightToLeft.Yes : RightToLeft.Inherit);

			// position
			if ( !bVertical )
			{
				textBox.Left = m_rcTitle.X;
				textBox.Top = m_rcTitle.Y;
				textBox.Size = new Size( m_rcTitle.Width, m_rcTitle.Height );
			}
			else
			{
				// A vertical title gets a horizontal box with width and height swapped. With
				// m_rcTitle = (100,20,30,200) docked Right, x = 130-30 = 100, top = (20+220)/2 =
				// 120, and the size is 200x30. Docked Left, x is the rectangle's left edge.
				int x = m_rcTitle.Right - m_rcTitle.Height;
				if ( this.m_dock == DockArea.Left )
					x = m_rcTitle.X;
				textBox.Left = x;
				textBox.Top = (m_rcTitle.Y + m_rcTitle.Bottom)/2;
				textBox.Size = new Size( m_rcTitle.Height, m_rcTitle.Width );
			}

			textBox.Font = this.Font;
			textBox.Parent = parent;
			textBox.Show();

			// The delegates are kept in fields so TextBoxLostFocus can remove exactly these
			// instances.
			m_LostFocusHandler = new EventHandler( TextBoxLostFocus );
			m_KeyDownHandler = new KeyEventHandler( TextBoxKeyDown );

			try
			{
				textBox.Focus();
				textBox.SelectAll();

				textBox.LostFocus += m_LostFocusHandler;
				textBox.KeyDown += m_KeyDownHandler;
			}
			catch (System.Security.SecurityException)
			{
			}
		}
		#endregion inplace editor

		#region properties
		internal IUIObject Owner
		{
			get
			{
				return m_owner;
			}
			set
			{
				m_owner = value;
			}
		}

		/// <summary>
		/// When logical is true, only Hidden suppresses painting; otherwise HiddenInPrint
		/// suppresses it too.
		/// </summary>
		internal void Paint( MarkerPainter pcb, Rectangle[] rectAreas, ref Rectangle rcTitle, bool logical, HighlightState highlight )
		{
			AdornmentFlags2 hiddenFlags = logical ? AdornmentFlags2.Hidden : ( AdornmentFlags2.Hidden | AdornmentFlags2.HiddenInPrint );
			DravoTec.WinForms.Internal.IGraphicsEx gx = pcb.m_gx;
			if ( ( m_flags & hiddenFlags ) != 0 )
				return;

			Size s = MeasureTitle( gx, true );
			// The dock value is used directly as the index into rectAreas, both to pick the area
			// to carve from and to shrink it for later elements.
			int thickness = (int)m_dock;
			bool bVertical = IsVertical;
			Rectangle rect;
			// Given an empty rcTitle and areas, the title takes the measured size from the front
			// of its dock area. Otherwise it is centered across rcTitle: a horizontal rcTitle of
			// (0,0,200,40) with height 20 gives y = (0+40-20)/2 = 10.
			if ( rcTitle.IsEmpty && ( rectAreas != null ) )
			{
				// reserve the whole size from the area
				rect = rectAreas[thickness];
				switch ( m_dock )
				{
				case DockArea.Left:
				case DockArea.Right:
					rectAreas[thickness].X += s.Width;
					rectAreas[thickness].Width -= s.Width;
					rect.Width = s.Width;
					break;
				case DockArea.Top:
				case DockArea.Bottom:
					rectAreas[thickness].Y += s.Height;
					rectAreas[thickness].Height -= s.Height;
					rect.Height = s.Height;
					break;
				}

				// align with the plot area
				if ( ( m_flags & AdornmentFlags2.IgnoreYAxis ) == 0 )
				{
					if ( bVertical )
					{
						rect.Y = rectAreas[4].Top;
						rect.Height = rectAreas[4].Height;
					}
					else
					{
						rect.X = rectAreas[4].Left;
						rect.Width = rectAreas[4].Width;
					}
				}
			}
			else if ( !bVertical )
				rect = new Rectangle( rcTitle.X, (rcTitle.Top+rcTitle.Bottom-s.Height)/2, rcTitle.Width, s.Height );
			else
				rect = new Rectangle( (rcTitle.Left+rcTitle.Right-s.Width)/2, rcTitle.Y, s.Width, rcTitle.Height );

			gx.CurrentObject = this;
			// In detecting mode only the rectangle is filled with the painter's fill brush; no
			// text is drawn and m_rcTitle is not updated.
			if ( pcb.m_bDetecting )
			{
				gx.FillRectangle( pcb.m_brushFill, rect );
			}
			else
			{
				Color cl = TextColor;
				Color clFill = BackColor;
				if ( highlight == HighlightState.Dimmed )
				{
					clFill = pcb.DimmedColor( clFill );
					cl = pcb.DimmedColor( cl );
				}
				// Monochrome gives white text on a black fill when the fill is not transparent,
				// and black text when it is.
				if ( pcb.IsStyle( ChartStyles.Monochrome ) )
				{
					if ( clFill != Color.Transparent )
					{
						clFill = Color.Black;
						cl = Color.White;
					}
					else
						cl = Color.Black;
				}
				if ( clFill != Color.Transparent )
				{
					using ( Brush brush = new SolidBrush( clFill ) )
						gx.FillRectangle( brush, rect );
				}

				// This is the rectangle that ShowInplaceEditor later uses to position the text
				// box.
				this.m_rcTitle = rect;
				DrawTitle( pcb, rect, bVertical, cl );
			}
			gx.CurrentObject = null;
		}

		/// <summary>
		/// Indentation is converted from logical to physical units, preferring the painter's scale
		/// info over the ambient. Near alignment moves the start and shrinks the span, Far only
		/// shrinks it, and Center ignores it. With an indent of 5, Near and width 200 give X+5 and
		/// width 195. Vertical rectangles are transposed before drawing, and Left and Right docks
		/// get different angle values.
		/// </summary>
		void DrawTitle( MarkerPainter pcb, Rectangle rcTitle, bool bVertical, Color cl )
		{
			if ( string.IsNullOrEmpty( m_text ) )
				return;

			int nIndent = m_nIndentation;
			if ( pcb.m_scaleInfo != null )
				nIndent = pcb.m_scaleInfo.LogicalToPhysical( nIndent );
			else if ( m_ambientDisplay != null )
				nIndent = ( (IAmbientDisplay)m_ambientDisplay ).LogicalToPhysical( nIndent );

			if ( bVertical )
			{
				switch ( m_alignment )
				{
					case StringAlignment.Near:
						rcTitle.Y += nIndent;
						rcTitle.Height -= nIndent;
						break;
					case StringAlignment.Far:
						rcTitle.Height -= nIndent;
						break;
				}
			}
			else
			{
				switch ( m_alignment )
				{
					case StringAlignment.Near:
						rcTitle.X += nIndent;
						rcTitle.Width -= nIndent;
						break;
					case StringAlignment.Far:
						rcTitle.Width -= nIndent;
						break;
				}
			}

			if ( bVertical )
				PersistenceHelper.Transpose( ref rcTitle );

			int angle = 0;
			if ( m_dock == DockArea.Left )
				angle = 900;
			else if ( m_dock == DockArea.Right )
				angle = 2700;

			DrawTextStyles style = DrawTextStyles.UseGraphicsText;
			if ( RichText )
				style |= DrawTextStyles.RichText;

			using ( DrawText drawText = new DrawText( cl, m_alignment, m_lineAlignment, style, angle, true ) )
				drawText.DrawString( pcb.m_gx, Font, m_text, ref rcTitle );
		}

		/// <summary>
		/// Empty text measures as Size.Empty, so no separation is reserved either. Otherwise the
		/// physical indentation is added to the width and the separation to the height, but only
		/// when a display ambient exists. For example, 80x14 text with separation 2 becomes 80x16,
		/// and with rotate on a vertical dock it becomes 16x80.
		/// </summary>
		Size MeasureTitle( DravoTec.WinForms.Internal.IGraphicsEx g, bool rotate )
		{
			if ( string.IsNullOrEmpty( m_text ) )
				return Size.Empty;
			SizeF size;
			size = g.MeasureString( m_text, Font );
			Size s = size.ToSize();
			if ( m_ambientDisplay != null )
			{
				s.Width += ( (IAmbientDisplay)m_ambientDisplay ).LogicalToPhysical( m_nIndentation );
				s.Height += ( (IAmbientDisplay)m_ambientDisplay ).LogicalToPhysical( m_nSeparation );
			}
			if ( rotate && IsVertical )
				PersistenceHelper.Transpose( ref s );
			return s;
		}

		internal int GetHeight( DravoTec.WinForms.Internal.IGraphicsEx g )
		{
			Size size = MeasureTitle( g, false );
			return size.Height;
		}

		/// <summary>
		/// Only acts when repaintFlags includes this dock's bit and the title is neither Hidden nor
		/// IgnoreRect. nTitleWidth grows to the widest title seen, and the unrotated height is
		/// reserved.
		/// </summary>
		internal void CalculateLayout( DravoTec.WinForms.Internal.IGraphicsEx g, DravoTec.WinForms.Internal.RepaintFlags repaintFlags, ref Rectangle rectAreas, ref int nTitleWidth )
		{
			DravoTec.WinForms.Internal.RepaintFlags flags = GetRepaintFlags( m_dock );
			if ( ( ( flags & repaintFlags ) != 0 ) && ( ( m_flags & ( AdornmentFlags2.Hidden | AdornmentFlags2.IgnoreRect ) ) == 0 ) )
			{
				Size sizeExt = MeasureTitle( g, false );
				nTitleWidth = System.Math.Max( nTitleWidth, sizeExt.Width );
				PersistenceHelper.Reserve( ref rectAreas, flags & repaintFlags, sizeExt.Height );
			}
		}

		internal static DravoTec.WinForms.Internal.RepaintFlags GetRepaintFlags( DockArea dock )
		{
			// One bit per dock value, for example a dock value of 2 gives 4.
			return (DravoTec.WinForms.Internal.RepaintFlags)(1 << (int)dock);
		}

		protected void UpdateMargin()
		{
			if ( m_ambientDisplay != null )
				m_ambientDisplay.UpdateMargin( GetRepaintFlags( m_dock ) );
		}

		protected void Repaint()
		{
			if ( m_ambientDisplay != null )
				m_ambientDisplay.Repaint();
		}

		internal AdornmentFlags2 Flags
		{
			get
			{
				return m_flags;
			}
			set
			{
				m_flags = value;
			}
		}

		internal StringAlignment LineAlignmentDefault
		{
			get
			{
				return m_lineAlignmentDefault;
			}
			set
			{
				m_lineAlignmentDefault = value;
			}
		}

		internal StringAlignment AlignmentDefault
		{
			get
			{
				return m_alignmentDefault;
			}
			set
			{
				m_alignmentDefault = value;
			}
		}

		/// <summary>
		/// Gets a value indicating the default dock of the title.
		/// </summary>
		protected virtual DockArea DefaultDock
		{
			get
			{
				return DockArea.Top;
			}
		}

		bool IsVertical
		{
			get
			{
				return PersistenceHelper.IsVertical( this.m_dock );
			}
		}

		/// <summary>
		/// Gets or sets the dock.
		/// </summary>
		internal DockArea Dock
		{
			get
			{
				return m_dock;
			}
			// Changes are ignored while FlipAdjustable is set.
			set
			{
				if ( ( m_flags & AdornmentFlags2.FlipAdjustable ) != 0 )
					return;
				m_dock = value;
			}
		}

		/// <summary>
		/// Returns a string representation of the title text.
		/// </summary>
		/// <returns>String representation of the text.</returns>
		public override string ToString()
		{
			return string.IsNullOrEmpty( m_text ) ? "<empty>" : m_text;
		}


		/// <include file='Doc/Title.xml' path='Class/Property[@name="TextColor"]/*' />
		[
		EldevexDescription("Title.TextColor"),
		NotifyParentProperty(true)
		]
		public Color TextColor
		{
			get
			{
				return m_colorText.Get( m_ambientDisplay );
			}
			set
			{
				m_colorText.Set( value );
				Repaint();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="Text"]/*' />
		[
		DefaultValue(null),
		EldevexDescription("Title.Text"),
		NotifyParentProperty(true)
		]
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
				UpdateMargin();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="BackColor"]/*' />
		[
		EldevexDescription("Title.BackColor"),
		NotifyParentProperty(true)
		]
		public Color BackColor
		{
			get
			{
				return m_colorFill.Get( m_ambientDisplay );
			}
			set
			{
				m_colorFill.Set( value );
				Repaint();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="Alignment"]/*' />
		[
		EldevexDescription("Title.Alignment"),
		NotifyParentProperty(true)
		]
		public StringAlignment Alignment
		{
			get
			{
				return m_alignment;
			}
			set
			{
				m_alignment = value;
				Repaint();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="LineAlignment"]/*' />
		[
		EldevexDescription("Title.LineAlignment"),
		NotifyParentProperty(true)
		]
		public StringAlignment LineAlignment
		{
			get
			{
				return m_lineAlignment;
			}
			set
			{
				m_lineAlignment = value;
				Repaint();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="Font"]/*' />
		[
		EldevexDescription("Title.Font"),
		NotifyParentProperty(true)
		]
		public Font Font
		{
			get
			{
				return m_font.Get( m_ambientDisplay );
			}
			set
			{
				m_font.Set( value );
				UpdateMargin();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="Link"]/*' />
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public Link Link
		{
			get
			{
				if ( m_link == null )
					m_link = new Link( this, m_ambientLink, false );
				return m_link;
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="Separation"]/*' />
		[
		DefaultValue(Factor_Separation),
		EldevexDescription("Title.Separation"),
		NotifyParentProperty(true)
		]
		public int Separation
		{
			get
			{
				return m_nSeparation;
			}
			set
			{
				m_nSeparation = value;
				UpdateMargin();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="Indentation"]/*' />
		[
		DefaultValue(Factor_Indentation),
		EldevexDescription("Title.Indentation"),
		NotifyParentProperty(true)
		]
		public int Indentation
		{
			get
			{
				return m_nIndentation;
			}
			set
			{
				m_nIndentation = value;
				UpdateMargin();
			}
		}

		/// <include file='Doc/Title.xml' path='Class/Property[@name="RichText"]/*' />
		[
		DefaultValue(false),
		EldevexDescription("Title.RichText"),
		NotifyParentProperty(true)
		]
		public bool RichText
		{
			get
			{
				return ( ( Flags & AdornmentFlags2.RichText ) != 0 ? true : false );
			}
			set
			{
				if ( value )
					Flags |= AdornmentFlags2.RichText;
				else
					Flags &= ~AdornmentFlags2.RichText;
				Repaint();
			}
		}

		/// <summary>
		/// These follow the WinForms ShouldSerialize pattern: colors and font are persisted only
		/// when set explicitly rather than taken from the ambient, and alignments only when they
		/// differ from their defaults.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTextColor()
		{
			return !m_colorText.IsFromAmbient;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBackColor()
		{
			return !m_colorFill.IsFromAmbient;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFont()
		{
			return !m_font.IsFromAmbient;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAlignment()
		{
			return m_alignment != m_alignmentDefault ? true : false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeLineAlignment()
		{
			return m_lineAlignment != m_lineAlignmentDefault ? true : false;
		}

		#endregion properties

        #region fields
		/// <summary>
		/// Null when only a frame ambient was supplied; commands, palette colors and editing all
		/// depend on it.
		/// </summary>
		IAmbient m_ambientLink;
		IFrameAmbient m_ambientDisplay;
		IUIObject m_owner;
		string m_text;
		AmbientColor m_colorText;
		AmbientColor m_colorFill;
		StringAlignment m_alignment;
		StringAlignment m_alignmentDefault;
		StringAlignment m_lineAlignment;
		StringAlignment m_lineAlignmentDefault;
		DockArea m_dock;
		AmbientFont m_font;
		AdornmentFlags2 m_flags;
		int m_nSeparation;
		int m_nIndentation;
		Link m_link;
		/// <summary>
		/// The rectangle most recently painted, kept for positioning the in-place editor.
		/// </summary>
		Rectangle m_rcTitle;
		int m_index;
		EventHandler m_LostFocusHandler;
		KeyEventHandler m_KeyDownHandler;
		/// <summary>
		/// Set by BeginEdit's placeholder or by a text change, and cleared after AfterUserChange.
		/// </summary>
		bool m_bFirstModified;
		#endregion
	}
}
