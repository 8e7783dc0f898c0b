// Stand-in for Stimulsoft.Report.StiStyle: a named text style of the template, its font applied to texts that name it.
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report
{
    public abstract class StiBaseStyle
    {
        public string Name { get; set; }
    }

    public class StiStyle : StiBaseStyle
    {
        public Font Font { get; set; } = new Font("Arial", 10f);
    }

    public class StiStylesCollection : List<StiBaseStyle>
    {
    }
}
