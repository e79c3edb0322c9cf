using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Belnotro.Main.View.Flybrary
{
    public partial class PagedCollectionPanel : UserControl
    {
        private delegate void AddItemDelegate(Control newItem);

        private delegate void AddItemsDelegate(List<Control> newItems);

        private delegate void ClearItemsDelegate();

        private delegate void RefreshDisplayDelegate(bool refreshDisplay);

        private delegate void RemoveItemDelegate(Control removeItem);

        private delegate void SetFixedItemsDelegate(List<Control> newItems);

        private delegate void SetItemsDelegate(List<Control> newItems);

        private const string CopyrightURL = "www.vendor-studio.example/legal/copyright.aspx";

        /// <summary>
        /// There is one delegate per UI-thread operation, for Invoke to call back into the matching
        /// method. They are created once in the constructor.
        /// </summary>
        private SetFixedItemsDelegate setFixedItemsDelegate;
        private SetItemsDelegate setItemsDelegate;
        private AddItemsDelegate addItemsDelegate;
        private AddItemDelegate addItemDelegate;
        private RemoveItemDelegate removeItemDelegate;
        private ClearItemsDelegate clearItemsDelegate;
        private RefreshDisplayDelegate refreshDisplayDelegate;

        private String itemTypeSingularLabel = String.Empty;

        private String itemTypePluralLabel = String.Empty;

        private Boolean copyrightVisible;

        private Boolean itemsPaged;

        private Int32 currentPage;
        private Int32 numberItemsTotal;

        /// <summary>
        /// While this holds any entry, the total is shown as a lower bound ("More than"), the page
        /// label drops its "of" part, and next stays available so more items can be requested. Only
        /// SetItems and ClearItems empty it; derived classes fill it through UnknownNumberAdders.
        /// </summary>
        private List<String> unknownNumberAdders = new List<String>();

        // 6 x 3 items (minimum supported screen resolution)

        private Int32 itemsPerPage = 18;

        /// <summary>
        /// This guards numberItemsTotal. Where both locks are held, items is always taken first;
        /// keep that order to avoid a deadlock.
        /// </summary>
        private String numberItemsTotalLock = String.Empty;

        /// <summary>
        /// Every loaded tile, in display order, guarded by lock (items). After SetItems or
        /// ClearItems the fixed items come first.
        /// </summary>
        protected List<Control> items =
            new List<Control>();

        /// <summary>
        /// Tiles that RemoveItem never takes out and that SetItems and ClearItems put back at the
        /// front of items.
        /// </summary>
        protected List<Control> fixedItems =
            new List<Control>();

        public PagedCollectionPanel()
        {
            InitializeComponent();

            setFixedItemsDelegate =
                new SetFixedItemsDelegate(SetFixedItemsMethod);

            setItemsDelegate =
                new SetItemsDelegate(SetItemsMethod);

            addItemsDelegate =
                new AddItemsDelegate(AddItemsMethod);

            addItemDelegate =
                new AddItemDelegate(AddItemMethod);

            removeItemDelegate =
                new RemoveItemDelegate(RemoveItemMethod);

            clearItemsDelegate =
                new ClearItemsDelegate(ClearItemsMethod);

            refreshDisplayDelegate =
                new RefreshDisplayDelegate(RefreshDisplayMethod);

            RefreshDisplay(true);
        }

        public Size ItemsPanelSize
        {
            get
            {
                // This is the space left for tiles inside the padding. At the designer size of 353
                // x 526 with padding 2 on each side, it is 349 x 522. A visible scroll bar makes
                // ClientSize smaller.
                Size panelSize = itemsPanel.ClientSize;

                panelSize.Width -=
                    (itemsPanel.Padding.Left +
                     itemsPanel.Padding.Right);

                panelSize.Height -=
                    (itemsPanel.Padding.Top +
                     itemsPanel.Padding.Bottom);

                return panelSize;
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public String ItemTypeSingularLabel
        {
            get
            {
                return itemTypeSingularLabel;
            }

            set
            {
                itemTypeSingularLabel = value;
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public String ItemTypePluralLabel
        {
            get
            {
                return itemTypePluralLabel;
            }

            set
            {
                itemTypePluralLabel = value;
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Boolean CopyrightVisible
        {
            get
            {
                return copyrightVisible;
            }

            set
            {
                if (copyrightVisible != value)
                {
                    copyrightVisible =
                        value;

                    RefreshDisplay(false);
                }
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Boolean ItemsPaged
        {
            get
            {
                return itemsPaged;
            }

            set
            {
                if (itemsPaged != value)
                {
                    itemsPaged =
                        value;

                    // Switching between all items and one page changes which tiles belong on the
                    // panel, so it is rebuilt.
                    RefreshDisplay(true);
                }
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Int32 CurrentPage
        {
            get
            {
                return currentPage;
            }

            set
            {
                Int32 adjustedCurrentPage = value;

                // The value is clamped to 0 through NumberPagesLoaded - 1. NumberPagesLoaded is at
                // least 1, so the range is never empty, and a negative value always becomes 0.
                if (adjustedCurrentPage < 0)
                {
                    adjustedCurrentPage = 0;
                }
                else if (adjustedCurrentPage >
                         (NumberPagesLoaded - 1))
                {
                    adjustedCurrentPage =
                        (NumberPagesLoaded - 1);
                }

                if (currentPage != adjustedCurrentPage)
                {
                    currentPage =
                        adjustedCurrentPage;

                    // A different page shows different tiles, so the panel is rebuilt rather than
                    // appended to.
                    RefreshDisplay(true);
                }
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Int32 NumberPagesTotal
        { 
            get 
            {
                Int32 numberItemsTotal = NumberItemsTotal;

                if (numberItemsTotal <= 0)
                {
                    return 0;
                }

                // This rounds up without a trailing empty page: 18 items at 18 per page give (17 /
                // 18) + 1 = 1 page, and 19 give 2. Zero items give 0, which the page label shows
                // as 1.
                return
                    ((Int32)(((Single)(numberItemsTotal - 1)) /
                             ((Single)itemsPerPage)) + 1);
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Int32 NumberPagesLoaded
        {
            get
            {
                // NOTE: The itemsLock *MUST* be used here!!

                // SEE: this.items

                Int32 numberItems;

                lock (items)
                {
                    numberItems =
                        items.Count;
                }

                // This is the floor of items over itemsPerPage, plus one. An exact multiple
                // therefore counts one trailing empty page: 36 items at 18 per page give 3 pages
                // with the third empty, 40 give 3 with 4 on the last, and 0 gives 1. That empty
                // page is where the next link lands when more items must be requested.
                return
                    ((Int32)(((Single)numberItems /
                              ((Single)itemsPerPage)) + 1));
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Int32 ItemsPerPage
        {
            get
            {
                return itemsPerPage;
            }

            set
            {
                Int32 adjustedItemsPerPage = value;

                // The minimum is 1 because every page count divides by this value.
                if (adjustedItemsPerPage < 1)
                {
                    adjustedItemsPerPage = 1;
                }

                if (itemsPerPage != adjustedItemsPerPage)
                {
                    itemsPerPage =
                        adjustedItemsPerPage;

                    RefreshDisplay(true);
                }
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private Int32 NumberLoadedItemsInCurrentPage
        {
            get
            {
                // NOTE: The itemsLock *MUST* be used here!!

                // SEE: this.items

                Int32 numberItems;

                lock (items)
                {
                    numberItems =
                        items.Count;
                }

                // These are the complete pages before the remainder. With 40 items at 18 per page
                // there are 2, so pages 0 and 1 hold 18, page 2 holds 4, and page 3 or later holds
                // 0.
                Int32 numberCompletePages =
                    ((Int32)(((Single)numberItems) /
                             ((Single)itemsPerPage)));

                if (numberCompletePages > currentPage)
                {
                    return itemsPerPage;
                }
                else if (numberCompletePages < currentPage)
                {
                    return 0;
                }
                else
                {
                    return (numberItems -
                            (numberCompletePages *
                             itemsPerPage));
                }
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private Int32 NumberLoadedItemsInLastPage
        {
            get
            {
                // NOTE: The itemsLock *MUST* be used here!!

                // SEE: this.items

                Int32 numberItems;

                lock (items)
                {
                    numberItems =
                        items.Count;
                }

                Int32 numberCompletePages =
                    ((Int32)(((Single)numberItems) /
                             ((Single)itemsPerPage)));

                // This is the count on the last, partial page. It is 0 when the count is an exact
                // multiple, including when nothing is loaded: 36 items at 18 per page give 0, and
                // 40 give 4.
                return
                    (numberItems -
                     (numberCompletePages * itemsPerPage));
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Int32 NumberItemsTotal
        { 
            get 
            {
                // NOTE: The numberItemsTotalLock *MUST* be used here!!

                // SEE: this.numberItemsTotal

                Int32 numberItemsTotal;

                lock (this.numberItemsTotalLock)
                {
                    numberItemsTotal =
                        this.numberItemsTotal;
                }

                return numberItemsTotal;
            }

            set
            {
                Int32 adjustedNumberItemsTotal = value;

                if (adjustedNumberItemsTotal < 0)
                {
                    adjustedNumberItemsTotal = 0;
                }

                // The total is kept at or above the loaded count. items is released before
                // numberItemsTotalLock is taken.
                lock (items)
                {
                    if (adjustedNumberItemsTotal < items.Count)
                    {
                        adjustedNumberItemsTotal =
                            items.Count;
                    }
                }

                Boolean refreshDisplay = false;

                lock (numberItemsTotalLock)
                {
                    if (numberItemsTotal !=
                        adjustedNumberItemsTotal)
                    {
                        numberItemsTotal =
                            adjustedNumberItemsTotal;

                        refreshDisplay = true;
                    }
                }

                // Refresh only after numberItemsTotalLock is released. RefreshDisplay may block in
                // Invoke until the UI thread has run it. The UI thread reads NumberItemsTotal
                // under that same lock while updating the labels, so holding it here would leave
                // both threads waiting on each other.
                if (refreshDisplay)
                {
                    RefreshDisplay(false);
                }
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        protected List<String> UnknownNumberAdders
        {
            get
            {
                return unknownNumberAdders;
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public Int32 NumberItemsLoaded
        {
            get
            {                
                // NOTE: The itemsLock *MUST* be used here!!

                // SEE: this.items

                lock (items)
                {
                    return items.Count;
                }
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public void SetFixedItems(List<Control> newItems)
        {
            // Controls may only be touched on the thread that created them. Invoke runs the work
            // there and waits for it, so the caller returns only after the items are applied.
            if (this.InvokeRequired)
            {
                this.Invoke(setFixedItemsDelegate,
                            new object[] { newItems });

                return;
            }

            SetFixedItemsMethod(newItems);
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private void SetFixedItemsMethod(List<Control> newItems)
        {
            // newItems must not be null. The new fixed items are appended after what is loaded
            // now, and SetItems and ClearItems move them to the front.
            lock (fixedItems)
            {
                // clear the fixedItems list ...

                fixedItems.Clear();

                // add the newItems parameter ...

                fixedItems.AddRange(newItems);
            }

            AddItemsMethod(newItems);
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public void SetItems(List<Control> newItems)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(setItemsDelegate,
                            new object[] { newItems });

                return;
            }

            SetItemsMethod(newItems);
        }

        /// <summary>
        /// A null newItems leaves only the fixed items, which is how ClearItems works. The total is
        /// raised to the loaded count but never lowered here. currentPage is set directly, so the
        /// CurrentPage clamp and its extra refresh are skipped before the rebuild.
        /// </summary>
        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private void SetItemsMethod(List<Control> newItems)
        {
            // NOTE: The itemsLock *MUST* be used here!!

            // SEE: this.items

            lock (items)
            {
                // clear the unknownNumberAdders list ...

                unknownNumberAdders.Clear();

                // clear the items list ...

                items.Clear();

                // add the fixedItems list ...

                lock (fixedItems)
                {
                    items.AddRange(fixedItems);
                }

                // make sure that the newItems is not null ...

                if (newItems != null)
                {
                    // add the newItems list ...

                    items.AddRange(newItems);
                }

                // NOTE: The numberTotalItemsLock *MUST* be used here!!

                // SEE: this.numberItemsTotal

                lock (this.numberItemsTotalLock)
                {
                    // make sure that there is at least room for what's
                    // in the items parameter ...

                    if (numberItemsTotal < items.Count)
                    {
                        numberItemsTotal =
                            items.Count;
                    }
                }
            }

            // return to the first page of items ...

            currentPage =
                0;

            // accept the current changes ...

            RefreshDisplay(true);
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public void AddItems(List<Control> newItems)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(addItemsDelegate,
                            new object[] { newItems });

                return;
            }

            AddItemsMethod(newItems);
        }

        /// <summary>
        /// newItems must not be null, since List.AddRange throws on null. The total is raised to
        /// the loaded count if it is below it. RefreshDisplay(false) keeps the current page and
        /// only appends the tiles it now lacks.
        /// </summary>
        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private void AddItemsMethod(List<Control> newItems)
        {
            // NOTE: The itemsLock *MUST* be used here!!

            // SEE: this.items

            lock (items)
            {
                // add the newItems list

                items.AddRange(newItems);

                // NOTE: The numberTotalItemsLock *MUST* be used here!!

                // SEE: this.numberItemsTotal

                lock (this.numberItemsTotalLock)
                {
                    // make sure that there is at least room for what's
                    // in the items parameter ...

                    if (numberItemsTotal < items.Count)
                    {
                        numberItemsTotal =
                            items.Count;
                    }
                }
            }

            // update the display, but do not reset the page or rebuild
            // the entire display ...

            RefreshDisplay(false);
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public void AddItem(Control newItem)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(addItemDelegate,
                            new object[] { newItem });

                return;
            }

            AddItemMethod(newItem);
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private void AddItemMethod(Control newItem)
        {
            // NOTE: The itemsLock *MUST* be used here!!

            // SEE: this.items

            lock (items)
            {
                // add the newItems list

                items.Add(newItem);

                // NOTE: The numberTotalItemsLock *MUST* be used here!!

                // SEE: this.numberItemsTotal

                lock (this.numberItemsTotalLock)
                {
                    // make sure that there is at least room for what's
                    // in the items parameter ...

                    if (numberItemsTotal < items.Count)
                    {
                        numberItemsTotal =
                            items.Count;
                    }
                }
            }

            // update the display, but do not reset the page or rebuild
            // the entire display ...

            RefreshDisplay(false);
        }

        /// <summary>
        /// Removes at item from the list of available items.
        /// </summary>
        /// <param name="removeItem">the item to remove</param>
        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public void RemoveItem(Control removeItem)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(removeItemDelegate,
                            new object[] { removeItem });

                return;
            }

            // Fixed items are left in place, and nothing is refreshed for them. After a removal,
            // if the current page has become empty and isn't the first, the view steps back one
            // page before the rebuild.
            RemoveItemMethod(removeItem);
        }

        /// <summary>
        /// Removes at item from the list of available items.
        /// </summary>
        /// <param name="removeItem">the item to remove</param>
        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private void RemoveItemMethod(Control removeItem)
        {
            // NOTE: The itemsLock *MUST* be used here!!

            // SEE: this.items

            lock (items)
            {
                // check for fixed items

                if (fixedItems.Contains(removeItem))
                {
                    // can't remove these!
                    return;
                }

                // remove the item

                items.Remove(removeItem);
            }

            // set the proper page ...

            if ((currentPage > 0) &&
                (NumberLoadedItemsInCurrentPage <= 0))
            {
                // decrement the current page ...

                currentPage--;
            }

            // refresh the display ...

            RefreshDisplay(true);
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        public void ClearItems()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(clearItemsDelegate);

                return;
            }

            ClearItemsMethod();
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        protected virtual void ClearItemsMethod()
        {
            // call SetItemsMethod(), but use a null pointer
            // as the list of new items ...

            SetItemsMethod(null);
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private void RefreshDisplay(Boolean rebuildDisplay)
        {
            // Property setters and item methods may call this from any thread. The same Invoke
            // step sends the work to the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(refreshDisplayDelegate,
                            new object[] { rebuildDisplay });

                return;
            }

            RefreshDisplayMethod(rebuildDisplay);
        }

        /// <summary>
        /// A rebuild clears the panel and adds the page's controls again. Otherwise controls are
        /// only appended, and the panel is cleared only when it shows more than the page now holds.
        /// Controls.Clear removes the tiles without disposing them; they stay in items and can be
        /// added again later.
        /// </summary>
        [
            Browsable(false),
            DesignerSerializationVisibility(
                DesignerSerializationVisibility.Hidden)
        ]
        private void RefreshDisplayMethod(Boolean rebuildDisplay)
        {
            // suspend the (DataView) panel's update logic ...

            itemsPanel.SuspendLayout();

            // ResumeLayout sits in finally so that every SuspendLayout is matched even if filling
            // the page throws. Without it the panel would stay suspended.
            try
            {
                // note: itemCount has special meaning when the
                // itemsPaged value is true ...
                Int32 itemCount = NumberItemsLoaded;

                // is it paged?
                if (itemsPaged)
                {
                    // limit to NumberLoadedItemsInCurrentPage
                    itemCount =
                        NumberLoadedItemsInCurrentPage;
                }

                // rebuild the display, or make sure there are
                // not too many controls present ...
                if (rebuildDisplay ||
                    (itemsPanel.Controls.Count > itemCount))
                {
                    // NOTE: Only remove individual controls if
                    // this becomes slow ...

                    // clear all of the current items ...

                    itemsPanel.Controls.Clear();
                }

                // fill the current page ...

                FillCurrentPage();
            }

            finally
            {
                // resume the (DataView) panel's update logic ...

                itemsPanel.ResumeLayout();
            }

            // update the labels that show the page number and total
            // number of items ...

            UpdateSummaryAndNavigationLabels();
        }

        private void FillCurrentPage()
        {
            // check for paged items ...

            Int32 firstLoadedItem = 0;

            Int32 numberLoadedItems =
                NumberItemsLoaded;

            // On page 1 with 18 per page and 40 items, the page starts at item 18 and holds 18. If
            // 5 controls are already shown, items 23 through 35 are added.
            if (itemsPaged)
            {
                // figure out what the first item is on the current
                // page ...

                firstLoadedItem =
                    (currentPage * itemsPerPage);

                // figure out how many items are on the current page ...

                numberLoadedItems =
                    NumberLoadedItemsInCurrentPage;
            }

            // check to see if we need to render any more controls ...

            Int32 numberRenderedItems =
                itemsPanel.Controls.Count;

            // Controls already on the panel are taken to be the first numberRenderedItems of this
            // page, in order, so only the rest are appended. RefreshDisplayMethod clears the panel
            // first whenever that may not hold.
            if (numberRenderedItems >= numberLoadedItems)
            {
                // there are either the correct number of display
                // objects, or too many display objects; either case
                // has been dealt with at this point ...

                return;
            }

            // render the next item ...

            // calculate the first item ...

            Int32 firstItem =
                (firstLoadedItem + numberRenderedItems);

            // calculate the last item ...

            Int32 lastItem =
                (firstLoadedItem + numberLoadedItems - 1);

            // convert the items List to an array ...

            Control[] itemList = items.ToArray();

            // iterate over the list ...

            for (Int32 index = firstItem;
                 index <= lastItem;
                 index++)
            {
                // add the item to the display ...

                itemsPanel.Controls.Add(
                    itemList[index]);
            }
        }

        protected void UpdateSummaryAndNavigationLabels()
        {
            // update the displayed item count ...

            String summaryText = string.Empty;

            // have we failed to get a count of how many items we have?
            if (unknownNumberAdders.Count > 0)
            {
                // if so, show more than ...

                summaryText +=
                    "More than ";
            }

            // For example, "More than 40 items found" with the labels "item" and "items". The
            // singular label is used only for exactly 1, so 0 takes the plural. An empty label
            // adds nothing.
            summaryText += NumberItemsTotal.ToString();

            // check for a singular label ...

            if (NumberItemsTotal == 1 &&
                ItemTypeSingularLabel != string.Empty)
            {
                // append the item type singular label ...

                summaryText +=
                    (" " + ItemTypeSingularLabel);
            }

            // append the item type plural label ...

            else if (ItemTypePluralLabel != string.Empty)
            {
                // append the item type plural label ...

                summaryText +=
                    (" " + ItemTypePluralLabel);
            }

            summaryText +=
                " found";

            // update the label ...

            totalItemsLabel.Text = summaryText;

            // update the page number

            String pageNumberText = "Page " + (currentPage + 1);

            // have we failed to get a count of how many
            // items we have?
            if (unknownNumberAdders.Count == 0)
            {
                // if not, show the page number, ex. 1 of 15
                Int32 numberPagesTotal = NumberPagesTotal;

                // Avoid page 1 of 0 scenario ...

                // if there are no items, show page 1 of 1
                // instead of 1 of 0

                if (numberPagesTotal < 1)
                {
                    numberPagesTotal = 1;
                }

                pageNumberText +=
                    (" of " + numberPagesTotal);
            }

            // update the link label ...

            pageNumberLabel.Text = pageNumberText;

            // update the link label status ...

            UpdatePreviousAndNextLinkStatus();

            // apply item paging ...

            pagingPanel.Visible = itemsPaged;

            // apply the copyright ...

            copyrightPanel.Visible = copyrightVisible;
        }

        private void UpdatePreviousAndNextLinkStatus()
        {
            // is this the first page?
            if (this.currentPage == 0)
            {
                // if so, don't allow clicks to the previous
                // (at the first page, it'd be a "fake" link)
                previousPageLinkLabel.Enabled = false;
            }

            // otherwise, you can go to the previous page ...

            else
            {
                previousPageLinkLabel.Enabled = true;
                
            }

            Boolean nextLink = false;

            // are we in the middle of the data, or before a
            // last page that holds items?
            if ((this.currentPage < (NumberPagesLoaded - 2)) ||
                (this.currentPage < NumberPagesLoaded - 1 &&
                 NumberLoadedItemsInLastPage > 0))
            {
                // then there's more data to go to.
                nextLink = true;
            }

            // then check to see if we need to get some more (this page has items) ...
            else if (NumberItemsLoaded < NumberItemsTotal ||
                     unknownNumberAdders.Count > 0)
            {
                // yes, we need to get more data, but there's
                // data on this page, so let 'em go next ...

                if (NumberLoadedItemsInCurrentPage > 0)
                {
                    nextLink = true;
                }
            }

            nextPageLinkLabel.Enabled = nextLink;
        }

        /// <summary>
        /// Load the previous page.
        /// </summary>
        /// <param name="sender">the link label</param>
        /// <param name="e">not used</param>
        private void previousPageLinkLabel_LinkClicked(object sender,
                                                       LinkLabelLinkClickedEventArgs e)
        {
            // The CurrentPage setter clamps at 0 and rebuilds the page.
            CurrentPage -= 1;
        }

        /// <summary>
        /// Load the next page, or if no more, request more data.
        /// </summary>
        /// <param name="sender">the link label</param>
        /// <param name="e">not used</param>
        private void nextPageLinkLabel_LinkClicked(object sender,
                                                   LinkLabelLinkClickedEventArgs e)
        {
            // set the current page to one more than before ...

            CurrentPage += 1;

            // check to see if we need to get some more data ...

            if (NumberLoadedItemsInCurrentPage < itemsPerPage)
            {
                // check to see if we need to get some more ...

                if (NumberItemsLoaded < NumberItemsTotal ||
                    unknownNumberAdders.Count > 0)
                {
                    // if we have more to load, raise the event ...

                    OnAdditionalItemsRequested();
                }
            }
        }

        /// <summary>
        /// Launch the copyright page in a browser.
        /// </summary>
        /// <param name="sender">the link label</param>
        /// <param name="e">not used</param>
        private void copyrightLinkLabel_LinkClicked(object sender,
                                                    LinkLabelLinkClickedEventArgs e)
        {
            // launch the copyright page ...

            Process.Start(CopyrightURL);
        }

        /// <summary>
        /// This event is fired when more items are needed to fill the
        /// current display page.
        /// </summary>
        public event EventHandler AdditionaItemsRequested = delegate { };

        /// <summary>
        /// Raises the AdditionaItemsRequested event when more items
        /// are needed for the current page.
        /// </summary>
        protected virtual void OnAdditionalItemsRequested()
        {
            // This is never null, because the event starts with an empty handler. The next link
            // raises it when the page just opened isn't full and either NumberItemsLoaded is below
            // NumberItemsTotal or unknownNumberAdders isn't empty. Items then passed to AddItems
            // appear on that page, since its refresh keeps currentPage.
            AdditionaItemsRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the vertical position follows the scroll bar; the horizontal offset is set to 0.
        /// </summary>
        private void itemsPanel_Scroll(object sender, ScrollEventArgs e)
        {
            // keep the flow layout panel's scroll position in step
            // with the scroll bar ...
            itemsPanel.AutoScrollPosition =
                new Point(0, e.NewValue);
        }

        /// <summary>
        /// This method is called whenever the mouse is pressed on the
        /// background of the receiver's items panel; the background of the panel
        /// is not covered by any of its child items.
        /// </summary>
        /// <param name="e">the event that triggered this method</param>
        protected virtual void OnItemsPanelBackgroundMouseDown(MouseEventArgs e)
        {
        }

        private void itemsPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // NOTE: This method is called whenever the itemsPanel is clicked.

            // call the corresponding/virtual method ...

            OnItemsPanelBackgroundMouseDown(e);
        }

        /// <summary>
        /// Focusing on the panel removes the text box focus (used for
        /// renaming projects)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemsPanel_Click(object sender, EventArgs e)
        {
            // put the focus on the panel ...

            itemsPanel.Focus();
        }
    }
}
