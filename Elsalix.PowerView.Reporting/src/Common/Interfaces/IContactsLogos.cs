/*
 * Extends the contacts interface with settable company and client logo images.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.Contacts;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IContactsLogos : IContacts
    {
        Image CompanyLogo { get; set; }
        Image ClientLogo { get; set; }
    }
}
