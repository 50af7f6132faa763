// Stand-in for SharePoint 2010 (Microsoft.SharePoint.Navigation): a web's top navigation bar as a
// tree of nodes kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint.Navigation
{
    public class SPNavigation
    {
        static int lastNodeId = 1000;
        readonly SPNavigationNode topNavigationRoot;

        internal SPNavigation(SPWeb web)
        {
            Web = web;
            UseShared = !web.IsRootWeb;
            topNavigationRoot = new SPNavigationNode("", "", true) { Navigation = this };
        }

        internal SPWeb Web { get; private set; }

        /// <summary>True when the web shows its parent's top navigation bar.</summary>
        public bool UseShared { get; set; }

        public SPNavigationNodeCollection TopNavigationBar { get { return topNavigationRoot.Children; } }

        public SPNavigationNode GetNodeById(int id)
        {
            return All(topNavigationRoot).FirstOrDefault(n => n.Id == id);
        }

        internal static int NextId()
        {
            return ++lastNodeId;
        }

        static IEnumerable<SPNavigationNode> All(SPNavigationNode node)
        {
            return new[] { node }.Concat(node.Children.Nodes.SelectMany(All));
        }
    }

    public class SPNavigationNode
    {
        public SPNavigationNode(string title, string url, bool isExternal)
        {
            Title = title;
            Url = url;
            IsExternal = isExternal;
            Id = SPNavigation.NextId();
            Properties = new Hashtable();
            Children = new SPNavigationNodeCollection(this);
        }

        public int Id { get; private set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public bool IsExternal { get; private set; }
        public SPNavigationNode Parent { get; internal set; }
        public SPNavigationNodeCollection Children { get; private set; }
        public Hashtable Properties { get; private set; }
        internal SPNavigation Navigation { get; set; }

        /// <summary>
        /// Does nothing in this stub, so changes to Title or Url stay in memory and apply at once;
        /// in SharePoint, Update is what saves a node's changed properties.
        /// </summary>
        public void Update()
        {
        }

        /// <summary>Places this node in the collection right after previousSibling.</summary>
        public void Move(SPNavigationNodeCollection collection, SPNavigationNode previousSibling)
        {
            Parent.Children.Nodes.Remove(this);
            collection.Insert(collection.Nodes.IndexOf(previousSibling) + 1, this);
        }

        public void MoveToFirst(SPNavigationNodeCollection collection)
        {
            Parent.Children.Nodes.Remove(this);
            collection.Insert(0, this);
        }
    }

    public class SPNavigationNodeCollection : IEnumerable
    {
        internal readonly List<SPNavigationNode> Nodes = new List<SPNavigationNode>();

        internal SPNavigationNodeCollection(SPNavigationNode parent)
        {
            Parent = parent;
        }

        public SPNavigationNode Parent { get; private set; }
        public SPNavigation Navigation { get { return Parent.Navigation; } }
        public int Count { get { return Nodes.Count; } }
        public SPNavigationNode this[int index] { get { return Nodes[index]; } }

        /// <summary>
        /// Adds the node at the end. A node that is not external must point at a file, folder or
        /// web of the site.
        /// </summary>
        public SPNavigationNode AddAsLast(SPNavigationNode node)
        {
            if (!node.IsExternal && Navigation.Web.Resolve(node.Url) == null)
                throw new SPException("Cannot open \"" + node.Url + "\": no such file or folder.");
            return Insert(Nodes.Count, node);
        }

        public void Delete(SPNavigationNode node)
        {
            Nodes.Remove(node);
        }

        public IEnumerator GetEnumerator()
        {
            return Nodes.ToList().GetEnumerator();
        }

        internal SPNavigationNode Insert(int index, SPNavigationNode node)
        {
            node.Parent = Parent;
            node.Navigation = Navigation;
            Nodes.Insert(index, node);
            return node;
        }
    }
}
