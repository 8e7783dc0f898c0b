/*
 * Declares adding a named image and returning a success flag.
 */
using System.Drawing;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IReportImageAdder
    {
        bool AddImage(Image image, string name);
    }
}
