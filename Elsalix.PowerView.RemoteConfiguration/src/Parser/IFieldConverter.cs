/*
 * Contract for turning a field value into text and back again.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
    public interface IFieldConverter
    {
        string ToString(object prop);
        object FromString(string str);
    }
}
