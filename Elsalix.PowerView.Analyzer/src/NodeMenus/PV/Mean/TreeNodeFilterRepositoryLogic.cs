/*
 * Single shared access point for saved filters that keeps an in-memory map from filter Guid to
 * title, so menus can list filters without reading every full filter. The map is loaded from the
 * repository on the first add, list or remove, and is then kept in step with those calls.
 * GetFilter always reads the full filter from the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class TreeNodeFilterRepositoryLogic : ITreeNodeFilterRepositoryLogic
    {
        private readonly TreeNodeFilterRepository _repository;
        private IDictionary<Guid, string> _cache;
        /// <summary>
        /// Lazy defaults to thread-safe creation, so only one instance is made even when it is
        /// first used from two threads.
        /// </summary>
        private static readonly Lazy<TreeNodeFilterRepositoryLogic> Lazy =
            new Lazy<TreeNodeFilterRepositoryLogic>(() => new TreeNodeFilterRepositoryLogic());

        public static TreeNodeFilterRepositoryLogic Instance => Lazy.Value;

        private TreeNodeFilterRepositoryLogic()
        {
            _repository = new TreeNodeFilterRepository();
        }

        public TreeNodeFilter GetFilter(Guid filterId)
        {
            return _repository.GetFilter(filterId);
        }

        public void AddFilter(TreeNodeFilter filter)
        {
            Initialize();
            // Dictionary.Add throws on a duplicate Id, and the repository insert is then skipped.
            _cache.Add(filter.Id, filter.Title);
            _repository.AddFilter(filter);
        }

        public IEnumerable<(Guid id, string titleStr)> GetFiltersMetaData()
        {
            Initialize();
            // The map is copied to a list first, so adding or removing filters while the caller
            // enumerates does not break the loop.
            var list = _cache.ToList();
            foreach (var x in list)
            {
                yield return (x.Key, x.Value);
            }
        }

        public void RemoveFilter(Guid filterId)
        {
            Initialize();
            _cache.Remove(filterId);
            _repository.RemoveFilter(filterId);
        }

        private void Initialize()
        {
            if (_cache != null)
            {
                return;
            }
            _cache = new Dictionary<Guid, string>();
            var filters = _repository.GetFilters();
            foreach (var filter in filters)
            {
                _cache.Add(filter.Id, filter.Title);
            }
        }
    }
}
