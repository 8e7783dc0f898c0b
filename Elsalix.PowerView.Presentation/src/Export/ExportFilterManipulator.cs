/*
 * Keeps the in-memory filter list in sync with an XML file. The constructor makes sure the folder
 * exists and loads the file if it is present. It then merges in the predefined filters and writes
 * the result back, so the file exists once construction finishes. Loading and merging both go
 * through the list's add-or-update rule, which keys on Guid and keeps the higher Version.
 */
using System.IO;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.Export.FilterBuilder;

namespace Elsalix.PowerView.Presentation.Export
{
    public class ExportFilterManipulator
    {
        private readonly string _fileName;
        private readonly IPredefinedFilters _predefinedLFilters;

        public ListOfExportFilters ListOfFilters { get; set; }

        public ExportFilterManipulator(string fileName, ListOfExportFilters filters ,IPredefinedFilters predefinedLFilters)
        {
            _fileName = fileName;
            _predefinedLFilters = predefinedLFilters;

            ListOfFilters = filters;

            GenerateListOfFilters();
        }
    
        public void SaveFilters()
        {
            // Filters flagged to skip saving stay in the live list but are left out of the file.
            // That is why a separate list is built for serialization.
            var filters = ListOfFilters.FilterList.Where(x => !x.ShouldIgnoreSave);
            var filterList = new ListOfExportFilters();
            filterList.AddOrUpdate(filters);
            XmlHelper<ListOfExportFilters>.Serialize(filterList, _fileName);
        }

        public void LoadFilters()
        {
            var filters = XmlHelper<ListOfExportFilters>.Deserialize(_fileName);
            ListOfFilters.AddOrUpdate(filters.FilterList);
        }

        private void GenerateListOfFilters()
        {
            var folderName = Path.GetDirectoryName(_fileName);

            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }

            if (File.Exists(_fileName))
            {
                LoadFilters();
                
            }

            // The predefined filters are merged after the file is loaded. A stored filter with the
            // same Guid therefore survives unless the predefined one has a strictly higher
            // Version.
            ListOfFilters.AddOrUpdate(_predefinedLFilters.GetFilters());

            SaveFilters();

        }
    }
}
