using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common;


namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Cursor Cache : Allow caching of cursor to reduce overhead
    /// </summary>
    public sealed class CursorCache
    {
        /// <summary>
        /// Process-wide cache that lives for the whole application. Cursors are never removed or
        /// disposed.
        /// </summary>
        static Dictionary<string, Cursor> _dict;
        static CursorCache()
        {
            _dict = new Dictionary<string, Cursor>();
        }

        public static Cursor Get(string id, Func<string, Cursor> iconProvider)
        {
            // The provider is called only for ids that are not cached yet.
            return _dict.GetOrCreate(id, () => iconProvider(id));
        }

        public static Cursor Get(string id)
        {
            Cursor outCursor;
            if (_dict.TryGetValue(id, out outCursor))
            {
                return outCursor;
            }
            else
            {
                return null;
            }
        }

        public static void Add(string id, Cursor cursor)
        {
            // Dictionary.Add throws if the id is already present.
            _dict.Add(id, cursor);
        }


        private CursorCache()
        { }
    }

    /// <summary>
    /// Provides cursor for PowerView project
    /// </summary>
    public static class CustomCursors
    {
        private static Cursor CreateIcon(string id, int xHotspot, int yHotspot)
        {
            Bitmap bitmap = Properties.Resources.ResourceManager.GetObject(id) as Bitmap;
            return Elsalix.PowerView.Common.Utility.CreateCursor(bitmap, xHotspot, yHotspot);
        }
        
        /// <summary>
        /// Every cursor made here uses hotspot (5, 5). The bitmap resource is looked up under the
        /// same id.
        /// </summary>
        public static Cursor GetIcon(string id)
        {
            Cursor cursor = CursorCache.Get(id);
            if (cursor == null)
            {
                cursor = CreateIcon(id, 5, 5);
                CursorCache.Add(id, cursor);
            }
            return cursor;
        }

        public static Cursor ZoomIcon
        {
            get
            {
                return GetIcon("ZoomIcon");
            }
        }

        public static Cursor PanIcon
        {
            get
            {
                return GetIcon("PanIcon");
            }
        }       
    }
}
