/*
 * A contract for items that have a name, a neutral flag and a pairwise compatibility test.
 */
namespace Elsalix.Updater
{
    public interface ICompatibilityInfo
    {
        string Name { get; }
        bool IsNeutral { get; }
        bool IsCompatibleWith(ICompatibilityInfo other);
    }
}
