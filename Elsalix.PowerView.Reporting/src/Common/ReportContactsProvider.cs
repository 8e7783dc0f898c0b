/*
 * Turns the contacts' Company and Client entries into Stimulsoft report variables, five per entry:
 * Name, Company, Address, Phone and EMail. Names are prefixed Company1_ for the company and
 * Company2_ for the client. A null entry or null field becomes an empty string, so all ten
 * variables are produced even when data is missing.
 */
using System;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.Contacts;

namespace Elsalix.PowerView.Reporting.Common
{
    public class ReportContactsProvider : IReportContactsProvider
    {
        readonly IContacts _contacts;
        public ReportContactsProvider(IContacts contacts)
        {
            _contacts = contacts;
        }

        public IEnumerable<StiVariable> GetVariables()
        {
            var companies = new[] {_contacts.Company, _contacts.Client};

            // The counter starts at 1 so variable names are 1-based, while the array read uses i -
            // 1.
            for (int i = 1; i <= companies.Length; i++)
            {
                var company = companies[i - 1];
                // Each variable is created with an empty category string.
                yield return new StiVariable(String.Empty, $"Company{i}_Name", company?.Name ?? String.Empty);
                yield return new StiVariable(String.Empty, $"Company{i}_Company", company?.Company ?? String.Empty);
                yield return new StiVariable(String.Empty, $"Company{i}_Address", company?.Address ?? String.Empty);
                yield return new StiVariable(String.Empty, $"Company{i}_Phone", company?.Phone ?? String.Empty);
                yield return new StiVariable(String.Empty, $"Company{i}_EMail", company?.EMail ?? String.Empty);
            }
        }
    }
}
