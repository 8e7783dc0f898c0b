/*
 * Exposes a PQSite's identity, customer details and description in a localized property display.
 * Every property except ID writes straight through to the site, so edits in the display change the
 * site object itself. IsValidData reports whether the constructor accepted a site; without one,
 * every getter and setter would throw.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class SiteProperties : GlobalizedProperties
    {
        private PQSite pqSite;

        [GlobalizedCategory("BasicInfo")]
        public string ID
        {
            get { return pqSite.ID; }
        }

        [GlobalizedCategory("BasicInfo")]
        public string Name
        {
            get { return pqSite.Name; }
            // This wrapper adds no checks; the value goes to the site as given.
            set { pqSite.Name = value; }
        }

        [GlobalizedCategory("Customer")]
        public string Customer
        {
            get { return pqSite.Customer; }
            set { pqSite.Customer = value; }
        }

        [GlobalizedCategory("Customer")]
        public string CompanyName
        {
            get { return pqSite.CompanyName; }
            set { pqSite.CompanyName = value; }
        }

        [GlobalizedCategory("Customer")]
        public string Address
        {
            get { return pqSite.Address; }
            set { pqSite.Address = value; }
        }

        [GlobalizedCategory("Customer")]
        public string City
        {
            get { return pqSite.City; }
            set { pqSite.City = value; }
        }

        [GlobalizedCategory("Customer")]
        public string Country
        {
            get { return pqSite.Country; }
            set { pqSite.Country = value; }
        }

        [GlobalizedCategory("DetailedInfo")]
        public string Description
        {
            get { return pqSite.Description; }
            set { pqSite.Description = value; }
        }

        public SiteProperties(object pqDataSingleSite)
        {
            // Only an actual PQSite is stored; null or any other type leaves pqSite null.
            if (pqDataSingleSite != null && (pqDataSingleSite is PQSite))
            {
                pqSite = (PQSite)pqDataSingleSite;
            }
        }
        
        public override bool IsValidData()
        {
            return pqSite != null;
        }
    }
}
