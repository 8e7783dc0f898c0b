// Stand-in for Stimulsoft.Report.Components: the template's pages, bands, texts and images, laid out top to bottom by the stand-in renderer.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    public enum StiDockStyle { None, Left, Top, Right, Bottom, Fill }

    public enum StiTextQuality { Standard, Typographic, Wysiwyg }

    public enum StiSystemTextType { None, Expression, DataColumn, SystemVariables, Totals }

    public enum StiVertAlignment { Top, Center, Bottom }

    public class StiComponent
    {
        public string Name { get; set; }

        public bool Enabled { get; set; } = true;

        /// <summary>Name of a variable that, when false, hides the component.</summary>
        internal string EnabledVariable { get; set; }

        /// <summary>Height in hundredths of an inch; 0 lets the renderer choose.</summary>
        public double Height { get; set; }

        /// <summary>Width in hundredths of an inch; 0 takes an equal share of the row.</summary>
        public double Width { get; set; }

        /// <summary>
        /// Place and size in the report's unit, centimetres; the size sets Width and Height (the stand-in lays
        /// components out in order, so the place is kept only).
        /// </summary>
        public RectangleD ClientRectangle
        {
            get => new RectangleD(_left, _top, Width * 2.54 / 100, Height * 2.54 / 100);
            set
            {
                _left = value.Left;
                _top = value.Top;
                Width = value.Width * 100 / 2.54;
                Height = value.Height * 100 / 2.54;
            }
        }

        private double _left, _top;

        public StiBorder Border { get; set; }

        public StiBrush Brush { get; set; }

        public StiPage Page { get; set; }

        public StiContainer Parent { get; set; }

        /// <summary>The report the component belongs to, through its parent containers.</summary>
        public virtual StiReport Report
        {
            get => _report ?? Parent?.Report ?? Page?.Report;
            set => _report = value;
        }

        private StiReport _report;

        internal virtual StiComponent CloneComponent()
        {
            var copy = (StiComponent)MemberwiseClone();
            copy._report = null;
            return copy;
        }
    }

    public class StiComponentsCollection : List<StiComponent>
    {
        private readonly StiContainer _owner;

        public StiComponentsCollection()
        {
        }

        internal StiComponentsCollection(StiContainer owner)
        {
            _owner = owner;
        }

        public new void Add(StiComponent component)
        {
            if (_owner != null && component.Parent == null)
                component.Parent = _owner;
            base.Add(component);
        }

        public new void AddRange(IEnumerable<StiComponent> components)
        {
            foreach (var component in components)
                Add(component);
        }

        /// <summary>The component of that name, or null.</summary>
        public StiComponent this[string name] => this.FirstOrDefault(c => c.Name == name);
    }

    public class StiContainer : StiComponent
    {
        public StiContainer()
        {
            Components = new StiComponentsCollection(this);
        }

        public StiComponentsCollection Components { get; private set; }

        /// <summary>Every component below this one, depth first.</summary>
        internal IEnumerable<StiComponent> AllComponents()
        {
            foreach (var component in Components)
            {
                yield return component;
                if (component is StiContainer container)
                    foreach (var child in container.AllComponents())
                        yield return child;
            }
        }

        internal override StiComponent CloneComponent()
        {
            var copy = (StiContainer)base.CloneComponent();
            copy.Components = new StiComponentsCollection(copy);
            foreach (var component in Components)
            {
                var child = component.CloneComponent();
                child.Parent = copy;
                copy.Components.Add(child);
            }
            return copy;
        }
    }

    public class StiPage : StiContainer
    {
        private StiReport _pageReport;

        public override StiReport Report
        {
            get => _pageReport;
            set => _pageReport = value;
        }

        /// <summary>What the renderer drew on this page, when it is a rendered page.</summary>
        internal List<RenderedItem> Items { get; } = new List<RenderedItem>();

        /// <summary>Page size in hundredths of an inch (A4).</summary>
        internal const float PageWidth = 827f, PageHeight = 1169f, PageMargin = 40f;
    }

    /// <summary>A band whose children are laid out side by side in one row.</summary>
    public class StiBand : StiContainer
    {
    }

    /// <summary>A band printed once for every row of its data source.</summary>
    public class StiDataBand : StiBand
    {
        public string DataSourceName { get; set; }

        public string Guid { get; set; }

        /// <summary>Sort of the rows: pairs of "ASC"/"DESC" and a column name; empty keeps the registered order.</summary>
        public string[] Sort { get; set; } = new string[0];
    }

    /// <summary>A band printed once above the band that follows it.</summary>
    public class StiGroupHeaderBand : StiBand
    {
    }

    public class StiText : StiComponent
    {
        /// <summary>The text; {Name} fields are filled from variables, {Source.Column} from the band's row.</summary>
        public string Text { get; set; } = "";

        public Font Font { get; set; }

        public StiDockStyle DockStyle { get; set; }

        public StiTextQuality TextQuality { get; set; }

        public StiSystemTextType Type { get; set; }

        public StiVertAlignment VertAlignment { get; set; }

        public StringAlignment HorAlignment { get; set; } = StringAlignment.Near;

        public StiMargins Margins { get; set; }

        public StiBrush TextBrush { get; set; }

        public StiTextOptions TextOptions { get; set; }

        /// <summary>Whether the text may carry HTML markup (the plain renderer shows the text without it).</summary>
        public bool AllowHtmlTags { get; set; }

        /// <summary>Key of the report's globalization manager whose text replaces Text when the page is rendered.</summary>
        public string GlobalizedName { get; set; }

        /// <summary>Name of a report style whose font the text takes when it has none of its own.</summary>
        internal string StyleName { get; set; }

        /// <summary>Whether the viewer's editor may change the rendered text.</summary>
        internal bool Editable { get; set; }
    }

    public class StiImage : StiComponent
    {
        public Image Image { get; set; }
    }

    /// <summary>One thing the renderer placed on a page: text, or an image.</summary>
    internal class RenderedItem
    {
        public RectangleF Bounds;
        public string Text;
        public Font Font;
        public Color TextColor = Color.Black;
        public Color? Fill;
        public Color? BorderColor;
        public StringAlignment Alignment;
        public StringAlignment LineAlignment;
        public Image Image;
        /// <summary>Set for the text of an editable component: the name its edits are saved under.</summary>
        public string EditableName;
    }
}
