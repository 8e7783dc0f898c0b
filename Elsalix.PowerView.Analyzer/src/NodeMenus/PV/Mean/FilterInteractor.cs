/*
 * Two contracts for storing TreeNodeFilter objects keyed by Guid: the repository returns whole
 * filters, while the logic layer lists them as id and title pairs.
 */
using DravoTec.WinForms;
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public interface ITreeNodeFilterRepositoryLogic
    {
        TreeNodeFilter GetFilter(Guid filterId);
        void AddFilter(TreeNodeFilter filter);
        IEnumerable<(Guid id, string titleStr)> GetFiltersMetaData();
        void RemoveFilter(Guid filterId);
    }

    public interface ITreeNodeFilterRepository
    {
        IEnumerable<TreeNodeFilter> GetFilters();
        void AddFilter(TreeNodeFilter filter);
        void RemoveFilter(Guid filterId);
        TreeNodeFilter GetFilter(Guid guid);
    }

}
