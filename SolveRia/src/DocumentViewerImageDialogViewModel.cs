/*
 * Drives a document viewer dialog that shows either a rendered page image with selection zones or
 * the OCR text of the same page as HTML. ImgSrcPath is the page source. PageCount is read lazily
 * from it, and each accepted change of PageIndex loads a per-page JPEG (generating it when
 * missing), sizes every zone to that bitmap and rebuilds VisibleZones from Zones for the page.
 * Alternatives choose the starting page, and the extraction OCR results of the document's first
 * media item feed FormattedText. The fields pageIndex and pageCount use -1 to mean "not set", and
 * several members reset them to force a reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using ImageMagick;
using Telerik.Windows.Controls;

namespace SolveRia
{

    public class DocumentViewerImageDialogViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Wraps the single alternative in a list and adds a header. With no header, the title
        /// shows only the resource text.
        /// </summary>
        public DocumentViewerImageDialogViewModel(IAlternative alternative, string currentImage, WorkflowDocument doc, string header) : this(new List<IAlternative> { alternative }, currentImage, doc)
        {
            this.Header = header;
        }

        /// <summary>
        /// Order matters here. pageCount is reset before ImgSrcPath is set, and ImgSrcPath is set
        /// before Alternatives, because the Alternatives setter jumps to a page and that jump
        /// checks PageCount, which reads ImgSrcPath. A null doc leaves OcrResults null, and the
        /// text view stays disabled.
        /// </summary>
        public DocumentViewerImageDialogViewModel(List<IAlternative> alternatives, string currentImage, WorkflowDocument doc)
        {
            pageCount = -1;
            this.ImgSrcPath = currentImage;
            this.Alternatives = alternatives;
            OcrResults = doc?.Media.First().OcrResults.Where(p => p.ResultType == RecogResultTypes.Extraction).ToList();
            // The subscription is removed in Dispose, so Dispose must run to detach this instance
            // from RegionViewModel.RegionChanged.
            RegionViewModel.RegionChanged += RegionViewModel_RegionChanged;
        }

        private void RegionViewModel_RegionChanged(IAlternative alternative, object notUsed)
        {
            // Only the first visible zone is updated; nothing is updated if no zone is visible on
            // the current page.
            var zone = VisibleZones.FirstOrDefault();
            if (zone == null)
                return;
            // Only the Line of the zone's current alternative is copied before it redraws. Other
            // fields of the incoming alternative are ignored.
            zone.CurrentAlternative.Line = alternative.Line;
            zone.RefreshZone();
        }

        private string header;
        public string Header
        {
            get
            {
                // Example: header "Invoice" gives "<title> - Invoice". A null or blank header adds
                // no separator.
                return SolveRia.Properties.Resources.DocumentViewerImageView_Title + (string.IsNullOrWhiteSpace(header) ? "" : " - ") + header;
            }
            set
            {
                header = value;
                OnPropertyChanged("Header");
            }
        }

        private List<OcrResult> ocrResults;
        public List<OcrResult> OcrResults
        {
            get { return ocrResults; }
            // The setter raises a change for FormattedText only, because the HTML is built from
            // this list on each read.
            set
            {
                ocrResults = value;
                OnPropertyChanged(nameof(FormattedText));
            }
        }

        private List<IAlternative> alternatives;
        public List<IAlternative> Alternatives
        {
            get { return alternatives; }
            set
            {
                // pageIndex is first set to -1 so the PageIndex setter's inequality check passes
                // even when the target page equals the current one. The alternative's PageIndex is
                // zero-based and is shifted to the one-based viewer index. An empty list throws at
                // First.
                if (alternatives != value)
                {
                    alternatives = value;
                    this.pageIndex = -1;
                    PageIndex = alternatives.First().PageIndex + 1;
                }
            }
        }

        public System.Windows.Media.Imaging.BitmapImage ImgSrc { get; set; }

        private string imgSrcPath;
        public string ImgSrcPath
        {
            get { return imgSrcPath; }
            set
            {
                // Setting the same path again does nothing. A new path resets the cached count and
                // index and jumps to page 1. Any failure while counting pages or loading that page
                // is shown as a popup, and the new path stays stored.
                if (imgSrcPath == null || !imgSrcPath.Equals(value))
                {
                    imgSrcPath = value;
                    try
                    {
                        pageCount = -1;
                        pageIndex = -1;
                        PageIndex = 1;
                        OnPropertyChanged(nameof(ImgSrcPath));
                        OnPropertyChanged(nameof(ImgSrc));
                        OnPropertyChanged(nameof(PageCount));
                    }
                    catch (Exception e)
                    {
                        MessageHandler.SendPopupError(SolveRia.Properties.Resources.Message_Error_ImageFormatInvalid_Title, e.Message);
                    }
                }
            }
        }

        private int pageCount;
        public int PageCount
        {
            get
            {
                // A value of -1 means not yet counted. The count is cached until ImgSrcPath resets
                // it. PDFs are counted by the file converter. Any other format is counted as the
                // number of images ImageMagick reads from the file, such as the pages of a
                // multi-page TIFF.
                if (pageCount == -1)
                {
                    if (System.IO.Path.GetExtension(ImgSrcPath).Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                    {
                        pageCount = new CEActFileConverter.FileConverter(null, 0, default(CancellationToken)).GetPdfPageCount(ImgSrcPath);
                    }
                    else
                    {
                        pageCount = MagickImageInfo.ReadCollection(ImgSrcPath).Count();
                    }
                }

                return pageCount;
            }
        }

        private int pageIndex;
        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                // Values that are unchanged, below 1 or above PageCount are ignored. The
                // notifications and command updates below still run, so a binding that pushed a
                // rejected value gets the current index back.
                if (pageIndex != value && value > 0 && value <= PageCount)
                {
                    pageIndex = value;
                    // While the image view is hidden no bitmap is loaded and the visible zones are
                    // not rebuilt. ShowImage forces the reload later.
                    if (ShowImageVisibility == Visibility.Visible)
                    {
                        // Page files sit next to the source and carry a zero-based suffix. For
                        // example, page 2 of scan.tif is scan.tif_1.jpg. Sources whose extension
                        // starts with ".jp" are shown directly.
                        string path = ImgSrcPath + "_" + (pageIndex - 1).ToString() + ".jpg";
                        if (System.IO.Path.GetExtension(ImgSrcPath).ToLower().StartsWith(".jp"))
                            path = ImgSrcPath;

                        var fileInfo = new System.IO.FileInfo(path);

                        // File.Exists is checked first, so Length is never read for a missing
                        // file. An empty file is treated as missing and regenerated.
                        if (!System.IO.File.Exists(path) || fileInfo.Length == 0)
                        {
                            new CEActFileConverter.FileConverter(null, 0, default(CancellationToken)).GenerateDocViewerJpeg(ImgSrcPath, path, pageIndex);
                        }
                        ImgSrc = new BitmapImage();
                        ImgSrc.BeginInit();
                        // OnLoad reads the whole image at EndInit, so the bitmap's Height and
                        // Width are ready for the zones right away.
                        ImgSrc.CacheOption = BitmapCacheOption.OnLoad;
                        ImgSrc.UriSource = new Uri(path);
                        ImgSrc.EndInit();
                        zones?.ForEach(p => p.ImgHeight = (int)ImgSrc.Height);
                        zones?.ForEach(p => p.ImgWidth = (int)ImgSrc.Width);
                        OnPropertyChanged(nameof(ImgSrc));
                        UpdateZoneSelectionZones();
                    }
                }
                OnPropertyChanged(nameof(PageIndex));
                OnPropertyChanged(nameof(FormattedText));
                PageDownCommand.InvalidateCanExecute();
                PageUpCommand.InvalidateCanExecute();
            }
        }

        public string FormattedText
        {
            get
            {
                // Only the first OCR result is used, and its page is matched by zero-based index.
                // Each word is HTML-encoded and followed by a space. Each OCR line becomes one
                // paragraph.
                if (OcrResults == null || !OcrResults.Any())
                    return null;
                var page = OcrResults[0].Pages.FirstOrDefault(p => p.PageIndex == PageIndex - 1);
                if (page == null)
                    return null;

                var sb = new StringBuilder();
                sb.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title>Untitled</title><style type=\"text/css\">\r\n            p { margin-top: 0px; margin-bottom: 10px; line-height: 1.15; }\r\n            body { font-family: 'Verdana'; font-style: Normal; font-weight: normal; font-size: 11px; } \r\n            .Normal { telerik-style-type: paragraph; telerik-style-name: Normal; border-collapse: collapse; } \r\n            .TableNormal { telerik - style - type: table; telerik - style - name: TableNormal; border - collapse: collapse; } \r\n            .s_926273FE { telerik - style - type: local; font - family: 'Verdana'; background - color: #F2F2F2; } \r\n            .s_51202CB4 { telerik - style - type: local; font - family: 'Verdana'; }\r\n            </style></head><body>");

                foreach (var line in page.Lines)
                {
                    sb.Append("<p class=\"Normal\">");
                    foreach (var word in line.Words)
                    {
                        sb.Append("<span class=\"s_926273FE\">" + System.Web.HttpUtility.HtmlEncode(word.Text) + "</span> ");
                    }
                    sb.Append("</p>");
                }

                sb.Append("</body></html>");
                return sb.ToString();
            }
            // Writes from a binding are discarded, because the text is always rebuilt from
            // OcrResults.
            set { }
        }

        private System.Windows.Visibility showTextVisibility = System.Windows.Visibility.Collapsed;
        public System.Windows.Visibility ShowTextVisibility
        {
            get { return showTextVisibility; }
            set
            {
                showTextVisibility = value;
                this.OnPropertyChanged(nameof(ShowTextVisibility));
            }
        }

        private System.Windows.Visibility showImageVisibility;
        public System.Windows.Visibility ShowImageVisibility
        {
            get { return showImageVisibility; }
            set
            {
                showImageVisibility = value;
                this.OnPropertyChanged(nameof(ShowImageVisibility));
            }
        }

        private DelegateCommand pageDownCommand;
        public DelegateCommand PageDownCommand
        {
            get
            {
                if (pageDownCommand == null)
                {
                    // PageDown moves forward and is enabled below the last page. PageUp moves back
                    // and is enabled above page 1. Both are re-evaluated after every PageIndex
                    // set.
                    pageDownCommand = new DelegateCommand(p => PageDown(), p => this.PageIndex < PageCount);
                }
                return pageDownCommand;
            }
        }
        private DelegateCommand pageUpCommand;
        public DelegateCommand PageUpCommand
        {
            get
            {
                if (pageUpCommand == null)
                {
                    pageUpCommand = new DelegateCommand(p => PageUp(), p => this.PageIndex > 1);
                }
                return pageUpCommand;
            }
        }
        private DelegateCommand showImageCommand;
        public DelegateCommand ShowImageCommand
        {
            get
            {
                if (showImageCommand == null)
                {
                    showImageCommand = new DelegateCommand(p => ShowImage(), p => true);
                }
                return showImageCommand;
            }
        }
        private DelegateCommand showTextCommand;
        public DelegateCommand ShowTextCommand
        {
            get
            {
                if (showTextCommand == null)
                {
                    // The text view is offered only when extraction OCR results exist.
                    showTextCommand = new DelegateCommand(p => ShowText(), p => this.OcrResults != null && this.OcrResults.Any());
                }
                return showTextCommand;
            }
        }

        private void PageUp()
        {
            PageIndex--;
        }

        private void PageDown()
        {
            PageIndex++;
        }

        private void ShowImage()
        {
            ShowImageVisibility = System.Windows.Visibility.Visible;
            ShowTextVisibility = System.Windows.Visibility.Collapsed;
            // The page bitmap may have been skipped while the image view was hidden, so the
            // current page is loaded again.
            var current = pageIndex;
            pageIndex = -1;
            PageIndex = current;
        }

        private void ShowText()
        {
            ShowImageVisibility = System.Windows.Visibility.Collapsed;
            ShowTextVisibility = System.Windows.Visibility.Visible;
            // FormattedText is raised again so the text view picks up the current page.
            OnPropertyChanged(nameof(FormattedText));
        }

        public void UpdateZoneSelectionZones()
        {
            // Clearing runs while the handler is attached, and the handler ignores Reset. The
            // refill then runs detached, so zones added for a page change do not have their
            // alternatives marked as valid and confirmed. Only later adds from outside do.
            VisibleZones?.Clear();
            visibleZones.CollectionChanged -= Zones_CollectionChanged;
            // A zone is shown when its alternative's PageIndexViewer equals the one-based
            // PageIndex.
            zones?.Where(p => p.CurrentAlternative.PageIndexViewer == PageIndex).ToList().ForEach(p => VisibleZones.Add(p));
            visibleZones.CollectionChanged += Zones_CollectionChanged;
        }

        private List<SelectionZone> zones;
        public List<SelectionZone> Zones
        {
            get
            {
                return zones;
            }
            // Zones are sized and filtered at once only when a bitmap is already loaded; otherwise
            // the next page load does it. Once an image is loaded, a null value throws here.
            set
            {
                zones = value;
                if (ImgSrc != null)
                {
                    zones.ForEach(p => p.ImgHeight = (int)ImgSrc.Height);
                    zones.ForEach(p => p.ImgWidth = (int)ImgSrc.Width);
                    UpdateZoneSelectionZones();
                }
            }
        }

        private Telerik.Windows.Data.RadObservableCollection<SelectionZone> visibleZones;
        public Telerik.Windows.Data.RadObservableCollection<SelectionZone> VisibleZones
        {
            get
            {
                if (visibleZones == null)
                {
                    // The handler is attached when the collection is first created, so adds made
                    // through bindings mark their alternatives as valid and confirmed.
                    visibleZones = new();
                    visibleZones.CollectionChanged += Zones_CollectionChanged;
                }
                return visibleZones;
            }
        }

        private SelectionZone selectedZone;
        public SelectionZone SelectedZone
        {
            get { return selectedZone; }
            set
            {
                selectedZone = value;
            }
        }
        private void Zones_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Only the first new item is handled. Remove, Replace and Reset are ignored, and
                // any other action, such as Move, throws.
                case NotifyCollectionChangedAction.Add:
                    var alt = ((SelectionZone)e.NewItems[0]).CurrentAlternative;
                    alt.IsValidationAlwaysValid = true;
                    alt.IsValidationConfirmed = true;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    throw new Exception("Unhandled observablecollection action: " + e.Action.ToString());
            }
        }

        private List<SelectionZone> selectedZones;
        public List<SelectionZone> SelectedItems
        {
            get
            {
                return selectedZones;
            }
            set
            {
                if (selectedZones != value)
                {
                    selectedZones = value;
                    OnPropertyChanged(nameof(SelectedItems));
                }
            }
        }

        private SelectionZone selectedItem;
        public SelectionZone SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // The previous item is always unmarked, and the new one is marked only when it
                // differs. The IsSelected flags on the zones mirror this property.
                if (selectedItem != null)
                {
                    selectedItem.IsSelected = false;
                }
                if (selectedItem != value)
                {
                    selectedItem = value;
                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = true;
                    }
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        private DelegateCommand deleteSelectedZoneCommand;
        public DelegateCommand DeleteSelectedZoneCommand
        {
            get
            {
                if (deleteSelectedZoneCommand == null)
                {
                    deleteSelectedZoneCommand = new DelegateCommand(p => DeleteSelectedZone(), p => true);
                }
                return deleteSelectedZoneCommand;
            }
        }

        /// <summary>
        /// Removes SelectedZone, not SelectedItem, and only from VisibleZones. Zones is untouched,
        /// so the next rebuild of VisibleZones draws from the full Zones list.
        /// </summary>
        private void DeleteSelectedZone()
        {
            if (selectedZone != null)
            {
                VisibleZones.Remove(selectedZone);
            }
        }

        /// <summary>
        /// Detaches the RegionChanged handler. When a bitmap was loaded, it drops the reference and
        /// forces a collection before base disposal.
        /// </summary>
        public void Dispose()
        {
            RegionViewModel.RegionChanged -= RegionViewModel_RegionChanged;

            if (ImgSrc != null)
            {
                ImgSrc = null;
                GC.Collect();
            }

            base.Dispose();
        }
    }
}
