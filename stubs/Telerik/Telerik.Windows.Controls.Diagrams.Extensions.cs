// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Controls.Diagrams.Extensions.ViewModels:
// the node and link view-model bases and the serializable graph source (its nodes and links, add
// and remove, the node id cache and the serialize hooks), which the diagram shows and edits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.Windows.Diagrams.Core;

namespace Telerik.Windows.Controls.Diagrams.Extensions.ViewModels
{
    public class NodeViewModelBase : ViewModelBase
    {
        private object content;

        public object Content
        {
            get => content;
            set
            {
                content = value;
                OnPropertyChanged(nameof(Content));
            }
        }
    }

    public class LinkViewModelBase<T> : ViewModelBase, ILink where T : NodeViewModelBase
    {
        public LinkViewModelBase()
        {
        }

        public LinkViewModelBase(T source, T target)
        {
            Source = source;
            Target = target;
        }

        public T Source { get; set; }
        public T Target { get; set; }

        object ILink.Source
        {
            get => Source;
            set => Source = (T)value;
        }

        object ILink.Target
        {
            get => Target;
            set => Target = (T)value;
        }

        public CapType SourceCapType { get; set; }
        public CapType TargetCapType { get; set; }
    }

    public abstract class SerializableGraphSourceBase<TNode, TLink> : IObservableGraphSource
        where TNode : NodeViewModelBase
        where TLink : LinkViewModelBase<TNode>
    {
        public const string NodeUniqueIdKey = "NodeUniqueId";

        public ObservableCollection<TNode> Items { get; } = new ObservableCollection<TNode>();

        public ObservableCollection<TLink> Links { get; } = new ObservableCollection<TLink>();

        /// <summary>
        /// Nodes read back by DeserializeNode, by their stored unique id.
        /// </summary>
        protected Dictionary<string, TNode> CachedNodes { get; } = new Dictionary<string, TNode>();

        public virtual void AddNode(TNode node) => Items.Add(node);

        public virtual void AddLink(TLink link) => Links.Add(link);

        public virtual bool RemoveLink(TLink link) => Links.Remove(link);

        IEnumerable IGraphSource.Items => Items;

        IEnumerable<ILink> IGraphSource.Links => Links;

        /// <summary>
        /// A new link between two nodes, drawn on the diagram; not yet added.
        /// </summary>
        ILink IObservableGraphSource.CreateLink(object source, object target)
        {
            TLink link = Activator.CreateInstance<TLink>();
            link.Source = (TNode)source;
            link.Target = (TNode)target;
            return link;
        }

        void IObservableGraphSource.AddLink(ILink link) => AddLink((TLink)link);

        bool IObservableGraphSource.RemoveLink(ILink link) => RemoveLink((TLink)link);

        bool IObservableGraphSource.RemoveItem(object item) => item is TNode node && Items.Remove(node);

        public virtual void Clear()
        {
            Links.Clear();
            Items.Clear();
        }

        public abstract string GetNodeUniqueId(TNode node);

        public virtual void SerializeNode(TNode node, SerializationInfo info)
        {
            info[NodeUniqueIdKey] = GetNodeUniqueId(node);
        }

        public virtual TNode DeserializeNode(IShape shape, SerializationInfo info) => Activator.CreateInstance<TNode>();

        /// <summary>
        /// A new node for a shape added on the diagram.
        /// </summary>
        public virtual object CreateNode(IShape shape) => Activator.CreateInstance<TNode>();
    }
}
