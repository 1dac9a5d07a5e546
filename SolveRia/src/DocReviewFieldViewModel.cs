/*
 * Wraps one DocReviewField as a tree node so its review options can be edited in the UI. Most
 * properties read and write straight through to the wrapped field, so the field object is the only
 * store and edits land in it at once. Each setter compares first and raises a change notification
 * only when the value really differs. IsApplicable is the exception: it lives only in this view
 * model. LocatorsList supplies the choices for SelectedLocator, rebuilt on each read.
 */
using CECommonUI;
using CECommonUI.Gui;
using CECommon.Interfaces;
using CEActDocReview.Settings;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommon;
using System.Collections.Generic;
using System.Linq;

namespace SolveRia
{
	public class DocReviewFieldViewModel : TreeViewItemViewModel
	{
		#region Private Members

		/// <summary>
		/// Backs IsApplicable; kept only here and never copied into Field, so each new view model
		/// starts with false.
		/// </summary>
		private bool isApplicable;

		#endregion
		
		#region Constructor

		/// <summary>
		/// Field and settings are stored as given without a null check; every pass-through property
		/// dereferences Field, so a null field fails on first binding.
		/// </summary>
		public DocReviewFieldViewModel(DocReviewField field, DocReviewSettings settings, TreeViewItemViewModel parent)
			: base(parent, false)
		{
			this.Field = field;	
			this.Settings = settings;
		}  

		#endregion
		
		#region Properties
		
		public DocReviewField Field { get; set; }

		public DocReviewSettings Settings { get; set; }

		public override string Name
		{
			get
			{
				return this.Field.Name;
			}
		}

		public bool IsConfirm
		{
			get
			{
				return this.Field.IsConfirm;
			}
			set
			{
				// Comparing first means rebinding the same value raises no PropertyChanged and
				// causes no needless UI refresh.
				if (this.Field.IsConfirm != value)
				{
					this.Field.IsConfirm = value;
					OnPropertyChanged("IsConfirm");
				}
			}
		}

		public bool IsAssignable
		{
			get
			{
				return this.Field.IsAssignable;
			}
			set
			{
				if (this.Field.IsAssignable != value)
				{
					this.Field.IsAssignable = value;
					OnPropertyChanged("IsAssignable");
				}
			}
		}

		public bool IsConfirmUntrained
		{
			get
			{
				return this.Field.IsConfirmUntrained;
			}
			set
			{
				if (this.Field.IsConfirmUntrained != value)
				{
					this.Field.IsConfirmUntrained = value;
					OnPropertyChanged("IsConfirmUntrained");
				}
			}
		}

		public int MinConfidence
		{
			get
			{
				return this.Field.MinConfidence;
			}
			set
			{
				if (this.Field.MinConfidence != value)
				{
					this.Field.MinConfidence = value;
					OnPropertyChanged("MinConfidence");
				}
			}
		}

		public int MinPages
		{
			get
			{
				return this.Field.MinPages;
			}
			set
			{
				if (this.Field.MinPages != value)
				{
					this.Field.MinPages = value;
					OnPropertyChanged("MinPages");
				}
			}
		}

		public int MaxPages
		{
			get
			{
				return this.Field.MaxPages;
			}
			set
			{
				if (this.Field.MaxPages != value)
				{
					this.Field.MaxPages = value;
					OnPropertyChanged("MaxPages");
				}
			}
		}

		public int MinSamples
		{
			get
			{
				return this.Field.MinSamples;
			}
			set
			{
				if (this.Field.MinSamples != value)
				{
					this.Field.MinSamples = value;
					OnPropertyChanged("MinSamples");
				}
			}
		}

		public bool IsLockTraining
		{
			get
			{
				return this.Field.IsLockTraining;
			}
			set
			{
				if (this.Field.IsLockTraining != value)
				{
					this.Field.IsLockTraining = value;
					OnPropertyChanged("IsLockTraining");
				}
			}
		}

		public bool IsApplicable
		{
			get
			{
				return this.isApplicable;
			}
			set
			{
				if (this.isApplicable != value)
				{
					this.isApplicable = value;
					OnPropertyChanged("IsApplicable");
				}
			}
		}

		public BaseLocator SelectedLocator
		{
			get
			{
				// The as cast gives null when the stored locator is not a BaseLocator, so the
				// selection then shows as empty.
				return this.Field.Locator as BaseLocator;
			}
			set
			{
				// Setting the locator already stored changes nothing and raises no notification.
				if (this.Field.Locator != value)
				{
					this.Field.Locator = value;
					OnPropertyChanged("SelectedLocator");
				}
			}
		}

		public List<BaseLocator> LocatorsList
		{
			get
			{
				// A new list is built on every read, ordered by Name, so two reads never return
				// the same list instance.
				List<BaseLocator> result = VeltaRio.Settings.LocatorsCollection.OnnxClassifierLocators.OrderBy(p => p.Name).ToList();

				// Puts an extra entry ahead of the sorted locators, with only its Id set to
				// Guid.Empty; it does not come from the collection.
				result.Insert(0, new VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator()
				{
					Id = System.Guid.Empty
				});
				return result;
			}
		}
		
		#endregion
	}
}
