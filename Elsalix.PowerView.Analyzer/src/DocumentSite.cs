/*
 * Describes a site node that lives in another document window, with a localized display name built
 * from the site's text and the window's text. Empty instead gives an entry labelled for creating a
 * new site. ToString returns that name, so it is the text shown for the entry.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer
{
    internal class DocumentSite : ISiteNodeInfo
    {
        private readonly string _fullName;
        private readonly DocumentParent _parentWindow;
        private readonly Presentation.TreeModel.DataNode _siteNode;
        private readonly PQType _siteType;

        public string FullName => _fullName;

        public override string ToString()
        {
            return FullName;
        }

        public DocumentParent ParentWindow => _parentWindow;

        public Presentation.TreeModel.DataNode SiteNode => _siteNode;

        public PQType SiteType => _siteType;

        public DocumentSite(DocumentParent parentWindow, Presentation.TreeModel.DataNode siteNode, PQType siteType)
        {
            _parentWindow = parentWindow;
            _siteNode = siteNode;
            _siteType = siteType;

            // With a null window or node, FullName stays null.
            if (parentWindow != null && siteNode != null)
            {
                string siteName = siteNode.Text;
                if (siteType == PQType.LogMgr)
                {
                    // For LogMgr sites the parent node's text is prefixed; e.g. parent "A" and
                    // site "B" give "A/B".
                    siteName = siteNode.Parent.Text + @"/" + siteName;
                }

                string format = Localization.GetString("SiteInDifferentFile");
                string str = string.Format(format, siteName, parentWindow.Text);
                _fullName = str;
            }
        }

        private DocumentSite()
        {
            _fullName = Properties.Resources.CreateANewSite;
        }

        /// <summary>
        /// Each access creates a new instance, so two Empty values are different objects.
        /// </summary>
        public static DocumentSite Empty => new DocumentSite();
    }
}
