/*
 * Shows the field links of a StUF content type as a bindable collection. The collection is built
 * lazily on first read from the content type's field links, each wrapped in a FieldLinkViewModel,
 * and afterwards kept, so replacing ContentType later does not rebuild it.
 */
using Telerik.Windows.Data;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CECommonUI.Gui;
using CEActStuf.Settings;
using System.Collections.Specialized;

namespace SolveRia
{
	public class StufFieldMappingsViewModel : BaseFieldMappingsViewModel
	{
		public StufFieldMappingsViewModel(ICEContentType contentType, TreeViewItemViewModel parent)
			: base(contentType, parent)
		{
		}

		public CEActStuf.Settings.CEContentType ContentType
		{
			get
			{
				// The as cast gives null for any other content type, and FieldLinks then stays
				// empty.
				return this.BaseContentType as CEActStuf.Settings.CEContentType;
			}
			set
			{
				this.BaseContentType = value;
			}
		}

		/// <summary>
		/// Only delegates to the base; nothing is added.
		/// </summary>
		public override FieldLinkViewModel SelectedField
		{
			get
			{
				return base.SelectedField;
			}
			set
			{
				base.SelectedField = value;
			}
		}

		public override RadObservableCollection<FieldLinkViewModel> FieldLinks
		{
			get
			{
				// Built once; once fieldLinks exists, later reads return it unchanged even if
				// ContentType has been replaced.
				if (this.fieldLinks == null)
				{
					this.fieldLinks = new RadObservableCollection<FieldLinkViewModel>();
					// Subscribed before filling, so the handler sees the batch added below.
					this.fieldLinks.CollectionChanged += new NotifyCollectionChangedEventHandler(FieldLinks_CollectionChanged);

					if (this.ContentType != null)
					{
						// Notifications are suspended while the links are added, so the UI is not
						// told about each item one at a time.
						this.fieldLinks.SuspendNotifications();
						this.fieldLinks.Clear();
						foreach (FieldLink fieldLink in this.ContentType.FieldLinks)
						{
							this.fieldLinks.Add(new FieldLinkViewModel(fieldLink));
						}
						this.fieldLinks.ResumeNotifications();
					}
				}
				return this.fieldLinks;
			}
		}
	}
}
