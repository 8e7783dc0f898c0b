// Stand-in for Stimulsoft.Report.StiReport: loads the program's template, holds its variables and registered data, renders pages, shows them and keeps editable fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    public class StiReport : IStiReport
    {
        internal readonly Dictionary<string, List<object>> Data = new Dictionary<string, List<object>>();
        internal readonly Dictionary<string, string> EditedFields = new Dictionary<string, string>();

        public StiReport()
        {
            Pages = new StiPagesCollection(this);
            RenderedPages = new StiPagesCollection(this);
        }

        public string ReportName { get; set; } = "";

        public StiDictionary Dictionary { get; private set; } = new StiDictionary();

        public StiPagesCollection Pages { get; private set; }

        public StiPagesCollection RenderedPages { get; private set; }

        public StiReportsCollection SubReports { get; private set; } = new StiReportsCollection();

        public StiStylesCollection Styles { get; private set; } = new StiStylesCollection();

        public IStiGlobalizationManager GlobalizationManager { get; set; }

        public bool IsEditedInViewer { get; set; }

        public bool CacheAllData { get; set; }

        public bool IsRendered { get; private set; }

        public void LoadReportFromResource(Assembly assembly, string resourceName)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName)
                                ?? throw new FileNotFoundException("No embedded report template " + resourceName + "."))
            {
                Load(stream);
            }
        }

        public void Load(Stream stream)
        {
            Pages.Clear();
            Styles.Clear();
            StiTemplateReader.Read(this, XDocument.Load(stream));
            IsRendered = false;
        }

        /// <summary>
        /// Registers data under a name: a DataSet gives one source per table, a list one row per
        /// item, any other object a single row. Lists are read at once.
        /// </summary>
        public void RegData(string name, object data, bool includeConstrains = true)
        {
            switch (data)
            {
                case DataSet dataSet:
                    foreach (DataTable table in dataSet.Tables)
                        Data[table.TableName] = table.Rows.Cast<object>().ToList();
                    break;
                case DataTable table:
                    Data[name] = table.Rows.Cast<object>().ToList();
                    break;
                case string _:
                    Data[name] = new List<object> { data };
                    break;
                case IEnumerable items:
                    Data[name] = items.Cast<object>().ToList();
                    break;
                case null:
                    Data[name] = new List<object>();
                    break;
                default:
                    Data[name] = new List<object> { data };
                    break;
            }
            IsRendered = false;
        }

        public void RegData(DataSet dataSet)
        {
            RegData(dataSet.DataSetName, dataSet);
        }

        /// <summary>The component of that name on any page, or null.</summary>
        public StiComponent GetComponentByName(string name)
        {
            return AllComponents().FirstOrDefault(c => c.Name == name);
        }

        public StiComponentsCollection GetComponents()
        {
            var components = new StiComponentsCollection();
            components.AddRange(AllComponents());
            return components;
        }

        private IEnumerable<StiComponent> AllComponents()
        {
            return Pages.SelectMany(p => p.AllComponents());
        }

        /// <summary>Lays the enabled pages out into RenderedPages, then appends the sub-reports' pages.</summary>
        public void Render()
        {
            Render(false);
        }

        public void Render(bool showProgress)
        {
            RenderedPages.Clear();
            foreach (var page in new StiRenderer(this).Render())
                RenderedPages.Add(page);
            foreach (var subReport in SubReports)
            {
                subReport.Render();
                foreach (var page in subReport.RenderedPages.ToList())
                    RenderedPages.Add(page);
            }
            IsRendered = true;
        }

        /// <summary>Renders when needed and shows the pages in a viewer window.</summary>
        public void Show()
        {
            if (!IsRendered)
                Render();
            var form = new StiViewerForm(this);
            form.Show();
        }

        public void ShowDialog()
        {
            if (!IsRendered)
                Render();
            using (var form = new StiViewerForm(this))
                form.ShowDialog();
        }

        /// <summary>The stand-in has no designer: the rendered report opens in the viewer.</summary>
        public void Design()
        {
            Show();
        }

        /// <summary>A copy with its own pages, components, variables and data.</summary>
        public object Clone()
        {
            var copy = new StiReport
            {
                ReportName = ReportName,
                GlobalizationManager = GlobalizationManager,
                IsEditedInViewer = IsEditedInViewer,
                CacheAllData = CacheAllData
            };
            foreach (var page in Pages)
            {
                var pageCopy = (StiPage)page.CloneComponent();
                copy.Pages.Add(pageCopy);
                foreach (var component in pageCopy.AllComponents())
                    component.Page = pageCopy;
            }
            copy.Styles.AddRange(Styles);
            foreach (var variable in Dictionary.Variables)
                copy.Dictionary.Variables.Add(variable.Clone());
            copy.Dictionary.DataSources.AddRange(Dictionary.DataSources);
            foreach (var entry in Data)
                copy.Data[entry.Key] = entry.Value.ToList();
            return copy;
        }

        /// <summary>Writes the edited texts of editable fields, one element per field.</summary>
        public void SaveEditableFields(string path)
        {
            new XDocument(new XElement("EditableFields",
                EditedFields.Select(f => new XElement("Field", new XAttribute("Name", f.Key), f.Value)))).Save(path);
        }

        /// <summary>
        /// Reads texts saved by SaveEditableFields; they replace those fields' texts at the next render. A file
        /// without fields leaves the rendered pages (and the pages merged into them) as they are.
        /// </summary>
        public void LoadEditableFields(string path)
        {
            var document = XDocument.Load(path);
            foreach (var field in document.Root?.Elements("Field") ?? Enumerable.Empty<XElement>())
            {
                EditedFields[(string)field.Attribute("Name")] = field.Value;
                IsRendered = false;
            }
        }
    }
}
