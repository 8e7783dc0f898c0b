/*
 * Same parameterless, void Trim shape as IRecordTrimmer, declared as a separate type.
 */
namespace Elsalix.PowerView.Presentation.Trimming
{
    public interface ISpecificRecordTrimmer
    {
        void Trim();
    }
}
