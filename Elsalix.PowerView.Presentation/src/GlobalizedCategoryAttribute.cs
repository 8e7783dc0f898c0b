/*
 * Category attribute whose display text is looked up in the presentation resources under
 * "PropertyCategory" plus the category name, such as "PropertyCategoryGeneral". If the lookup
 * throws, the raw name is returned.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Elsalix.PowerView.Presentation
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class GlobalizedCategoryAttribute : CategoryAttribute
    {
        private string table = "";

        public GlobalizedCategoryAttribute() : base() { }
        public GlobalizedCategoryAttribute(string name) : base(name) { }

        public string TableName
        {
            get { return table; }
            set { table = value; }
        }

        protected override string GetLocalizedString(string value)
        {
            string format = "PropertyCategory" + base.GetLocalizedString(value);
            ResourceManager manager = Presentation.Properties.Resources.ResourceManager;

            try
            {
                // ResourceManager.GetString returns null for a missing key rather than throwing,
                // so the catch covers only lookup failures.
                return manager.GetString("PropertyCategory" + value);
            }
            catch (Exception)
            {
                return value;
            }
        }
    }
}
