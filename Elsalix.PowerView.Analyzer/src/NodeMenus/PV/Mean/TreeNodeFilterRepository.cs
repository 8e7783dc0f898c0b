/*
 * Stores saved tree-node filters in one collection of a LiteDB file named data.db in the user
 * settings folder. Each method opens the database, does one operation and disposes it. Nothing
 * stays open between calls, except while GetFilters is being enumerated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LiteDB;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class TreeNodeFilterRepository : ITreeNodeFilterRepository
    {
        private readonly string _path;
        private const string DB_NAME = "data.db";

        public TreeNodeFilterRepository()
        {
            _path = UserFolders.SettingsFolder;
        }

        /// <summary>
        /// Being an iterator, this opens the database only when enumeration starts and keeps it
        /// open until enumeration finishes or the enumerator is disposed.
        /// </summary>
        public IEnumerable<TreeNodeFilter> GetFilters()
        {
            using (var db = new LiteDatabase(Path.Combine(_path, DB_NAME)))
            {
                var nodeFilters = db.GetCollection<TreeNodeFilter>("treeNodeFilter").FindAll();
                foreach (var nodeFilter in nodeFilters)
                {
                    yield return nodeFilter;
                }
            }
        }

        public TreeNodeFilter GetFilter(Guid guid)
        {
            using (var db = new LiteDatabase(Path.Combine(_path, DB_NAME)))
            {
                // LiteDB maps the Id property to the document key, so lookup and delete use the
                // filter Guid; an unknown Guid finds nothing.
                return db.GetCollection<TreeNodeFilter>("treeNodeFilter").FindById(guid);
            }
        }

        public void AddFilter(TreeNodeFilter filter)
        {
            using (var db = new LiteDatabase(Path.Combine(_path, DB_NAME)))
            {
                var col = db.GetCollection<TreeNodeFilter>("treeNodeFilter");
                col.EnsureIndex(x => x.Id);
                col.Insert(filter);
            }
        }

        public void RemoveFilter(Guid filterId)
        {
            using (var db = new LiteDatabase(Path.Combine(_path, DB_NAME)))
            {
                db.GetCollection<TreeNodeFilter>("treeNodeFilter").Delete(filterId);
            }
        }
    }
}
