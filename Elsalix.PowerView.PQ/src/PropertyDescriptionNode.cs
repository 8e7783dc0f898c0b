/*
 * Builds a tree of text descriptions, each node holding its text and its child nodes.
 */
namespace Elsalix.PowerView.PQ
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class PropertyDescriptionNode : IPropertyDescriptionNode
    {
        private readonly string _description;
        private readonly List<IPropertyDescriptionNode> _childNodes;
           
        public PropertyDescriptionNode(string description, IEnumerable<IPropertyDescriptionNode> childNodes)
        {
            _description = description;
            // The children are copied into a new list here, so later changes to the passed
            // sequence do not reach this node, and a lazy query runs only once.
            _childNodes = new List<IPropertyDescriptionNode>(childNodes);
        }

        public PropertyDescriptionNode(string description) : this(description, EnumerableHelper.Empty<IPropertyDescriptionNode>())
        {
        }

        public IEnumerable<IPropertyDescriptionNode> Nodes => _childNodes;
 
        public string Description => _description;

        /// <summary>
        /// Makes one parent named name with a leaf per item, using each item's ToString text.
        /// </summary>
        public static PropertyDescriptionNode From<T>(string name, IEnumerable<T> nodes)
        {
            return new PropertyDescriptionNode(
                name,
                nodes.Select(i => new PropertyDescriptionNode(i.ToString()))
            );
        }
    }
}
