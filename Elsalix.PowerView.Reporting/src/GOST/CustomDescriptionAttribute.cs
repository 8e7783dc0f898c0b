/*
 * Description attribute whose text is looked up each time it is read, in the GOST resource table
 * under the stored key and the current thread's culture, falling back to an empty string.
 */
namespace Elsalix.PowerView.Reporting.GOST
{
    using System.ComponentModel;
    using System.Threading;

    public class CustomDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _description;

        public CustomDescriptionAttribute(string description) : base(description)
        {
            _description = description;
        }

        public override string Description
        {
            get { return GOSTResources.ResourceManager.GetString(this._description, Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }
}
