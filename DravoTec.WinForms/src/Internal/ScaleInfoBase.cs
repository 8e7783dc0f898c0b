/*
 * Holds the shared scale state that chart layout and painting read and write through public
 * fields: pixel bounds, series and point ranges, 3D settings and print parameters. Subclasses
 * supply data access, margins, scrolling and series ranges. The first instance measures the
 * screen's horizontal DPI once into a static. LogicalToScreen uses that DPI to scale 96-DPI units
 * to screen pixels. When the Print flag is set and m_nLogX is nonzero, LogicalToPhysical scales by
 * m_nLogX over that same screen DPI instead.
 */
using System;


namespace DravoTec.WinForms.Internal
{
    public abstract class ScaleInfoBase
    {
        public abstract bool UseXData {get;}
        public abstract System.Drawing.Rectangle[] GetMarginsArray();
        public abstract void ScrollDataTo(int position);
        public abstract void GetSeriesRange(int seriesIndex, out int seriesStart, out int seriesCount);

        /// <summary>
        /// Zero means the DPI has not been measured or could not be read, so every constructor call
        /// retries until a value is stored.
        /// </summary>
        static int s_dpiX = 0;
        protected ScaleInfoBase()
		{
			if (s_dpiX==0)
			{
                // The temporary Label exists only to obtain a Graphics for reading DpiX. Both are
                // disposed right after.
                System.Windows.Forms.Label l = new System.Windows.Forms.Label();
                System.Drawing.Graphics g = l.CreateGraphics();
                if (g != null)
                {
                    int dpiX = (int)g.DpiX;
                    g.Dispose();
                    s_dpiX = dpiX;
                }
                else
                    s_dpiX = 0;
                l.Dispose();
			}
		}
        /// <summary>
        /// Returns n unchanged at 0 or 96 DPI. Otherwise integer division truncates: at 144 DPI, 10
        /// becomes 10*144/96 = 15, and at 120 DPI, 7 becomes 840/96 = 8.
        /// </summary>
        public static int LogicalToScreen( int n )
		{
			if ( s_dpiX == 0 ) 
				return n;
			else if ( s_dpiX == 96 )
				return n;
			return n * s_dpiX / 96;
		}
		public static int ScreenDpi
		{
			get { return s_dpiX; }
		}

        /// <summary>
        /// A mask with several bits returns true if any one of them is set, not only when all are
        /// set. IsStyle and IsChangeAllowed test their masks the same way.
        /// </summary>
        public bool IsFlag(AttributesFlags flag)
        {
            return (m_attributesFlags & flag) != 0;
        }
        public bool IsStyle(ChartStyles style)
        {
            return (m_chartStyleMask & style) != 0;
        }
        public bool IsChangeAllowed(AllowChanges chartStyle)
        {
            return (m_chartAllowChanges & chartStyle) != 0;
        }

        /// <summary>
        /// With m_nLogX 600 and 96 DPI, 10 becomes 6000/96 = 62, truncated.
        /// </summary>
        public int LogicalToPhysical(int n)
        {
            long val;
            if (((m_flags & ScaleFlags.Print) != 0) && (m_nLogX != 0))
                val = n * m_nLogX;
            else
                return n;
            return (int)(val / s_dpiX);
        }
        /// <summary>
        /// Same scaling without truncation: with m_nLogX 600 and 96 DPI, 10 becomes 62.5.
        /// </summary>
        public double LogicalToPhysical(double d)
        {
            if (((m_flags & ScaleFlags.Print) != 0) && (m_nLogX != 0))
                return d * m_nLogX / s_dpiX;
            else
                return d;
        }
        public bool IsPrinting
        {
            get
            {
                return (m_flags & ScaleFlags.Print) != 0;
            }
        }

        public bool HasFloor
        {
            get
            {
                return (m_flags & ScaleFlags.Floor) != 0;
            }
        }

        public bool EvenSpacing
        {
            get
            {
                return (m_flags & ScaleFlags.EvenSpacing) != 0;
            }
        }

        public bool m_multiStacked;
        public Int16 m_ySign;
        public Int16 m_xSign;
        public RECT m_rcControl;
        public RECT m_rcChart;
        public Int32 m_zDesp;
        public bool m_bHorizontal;
        public int m_nDepth;
        public int m_nSideBySide;

        public PaneScaleInfo[] m_paneInfo;

        public Int16 m_nRemainder;
        
        public int m_nScrollPos;
        public int m_nNumMark;
        public bool m_bUseXData;
        public int m_visibleSeriesCount;
        public int m_seriesCount;
        public int m_pointCount;
        public int m_firstSeries;
        public int m_lastSeries;
        public Int16 m_seriesSign;
        public int m_firstPoint;
        public int m_lastPoint;
        public Int16 m_pointSign;
        public Int16 m_x3DSig;
        public Int16 m_zSig;
        public bool m_rotatedView;
        public IEngine3D m_engine3D;
        /// <summary>
        /// A zero m_nLogX turns off the print rescaling in LogicalToPhysical. m_nLogY is not read
        /// in this class.
        /// </summary>
        public Int16 m_nLogX;
        public Int16 m_nLogY;
        public GalleryProp m_dwTypeProp;
        public IData m_data;
        public IData m_dataRaw;
        public UsedMargins m_usedMargins;
        public ScaleFlags m_flags;
        public RepaintFlags m_pendingUpdates;
        public int m_minYPix;
        public int m_maxYPix;
        public int m_minXPix;
        public int m_maxXPix;
        public int m_zMax;
        public int m_xyDist;
        public int m_xWall;
        public int m_zWall;
        public AllowChanges m_chartAllowChanges;
        public AttributesFlags m_attributesFlags;
        public ChartStyles m_chartStyleMask;
        public int m_wallWidth;

        internal DateTimeScale[] scaleItems;
        /// <summary>Per series, whether it starts, ends or sits inside its stack (PaintMarkFlags bits).</summary>
        public int[] m_stackFlags;
    }

}
