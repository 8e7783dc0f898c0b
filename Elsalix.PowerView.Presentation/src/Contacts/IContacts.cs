/*
 * Holds two settable Contact values, Client and Company, on one object.
 */
namespace Elsalix.PowerView.Presentation.Contacts
{
    public interface IContacts
    {
        Contact Client { get; set; }
        Contact Company { get; set; }
    }
}
