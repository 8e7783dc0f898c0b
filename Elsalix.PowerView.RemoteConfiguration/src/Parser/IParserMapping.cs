/*
 * Reads and writes one named property of an object as text.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
    public interface IParserMapping
    {
        string PropertyName { get; }
        string GetProperty(object obj);
        void SetProperty(object obj, string value);
    }
}
