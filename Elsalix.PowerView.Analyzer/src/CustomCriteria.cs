using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A named list of analysis criteria the user saved for a standard (ReportCriteria.xml).
    /// </summary>
    [Serializable]
    public class CustomCriteria : IUniqueDeepCopy
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public PQStandard Standard { get; set; }

        public List<PQCriteria> List { get; set; } = new List<PQCriteria>();

        /// <summary>
        /// The copy keeps the list's Id, so it can replace the original in a CustomCriteriaList;
        /// the criteria in it are unique copies.
        /// </summary>
        public object GetUniqueDeepCopy()
        {
            return new CustomCriteria
            {
                Id = Id,
                Name = Name,
                Standard = Standard,
                List = List.Select(x => x.GetUniqueDeepCopy()).ToList()
            };
        }

        public bool IsDeepCopyOf(object other)
        {
            var criteria = other as CustomCriteria;
            return criteria != null && criteria.Name == Name && criteria.Standard == Standard
                && criteria.List.Count == List.Count
                && List.Zip(criteria.List, (a, b) => a.IsDeepCopyOf(b)).All(x => x);
        }
    }

    /// <summary>
    /// All saved criteria lists, as stored by SerializedCriteriaRepository.
    /// </summary>
    [Serializable]
    public class CustomCriteriaList
    {
        public List<CustomCriteria> List { get; set; } = new List<CustomCriteria>();

        public void Add(CustomCriteria criteria)
        {
            List.Add(criteria);
        }

        public void Remove(Guid id)
        {
            List.RemoveAll(x => x.Id == id);
        }
    }
}
