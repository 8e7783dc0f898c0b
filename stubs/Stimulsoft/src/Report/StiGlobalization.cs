// Stand-in for Stimulsoft's globalization interfaces: the program's managers hand localized texts to the report.
namespace Stimulsoft.Report
{
    public interface IStiGlobalizationManager
    {
        string GetString(string name);

        object GetObject(string name);
    }

    public interface IStiGlobalizationManagerList
    {
        string[] GetTextGlobalizedNames();

        string[] GetImageGlobalizedNames();
    }
}
