// Stand-in for Stimulsoft.Base.IStiReport: the report as the program's page builders receive it.
namespace Stimulsoft.Base
{
    public interface IStiReport
    {
        void RegData(string name, object data, bool includeConstrains = true);
    }
}
