/*
 * A submenu item that shows a pressed look while any of its check-item links is checked.
 * CreateItemLinksCollection attaches a handler to the link collection. That handler subscribes to
 * or unsubscribes from IsChecked changes on each check link added or removed. Each change
 * recomputes HasCheckedItemLinks, and its callback asks every BarSubItemLinkControlEx to redraw.
 * CreateLink and GetLinkType supply BarSubItemLinkEx, which in turn builds
 * BarSubItemLinkControlEx, so the visual update reaches controls that can act on the flag.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using DevExpress.Xpf.Bars;
using System.Windows;

namespace renlaVio.Bridge.UILib
{
    public class BarSubItemEx : BarSubItem
    {
        /// <summary>
        /// The callback runs only when the value actually flips, and it skips link controls that
        /// are not BarSubItemLinkControlEx.
        /// </summary>
        public static readonly DependencyProperty HasCheckedItemLinksProperty =
            DependencyProperty.Register("HasCheckedItemLinks", typeof(bool), typeof(BarSubItemEx), new PropertyMetadata(false,
                (sender, e) =>
                {
                    ((sender as BarSubItemEx) as BarItem).ExecuteActionOnLinkControls(
                        linkControl =>
                            { if ((linkControl as BarItemLinkControl) is BarSubItemLinkControlEx) (linkControl as BarSubItemLinkControlEx).UpdateAppearance(); });
                }));

        public bool HasCheckedItemLinks
        {
            get { return (bool)(GetValue(HasCheckedItemLinksProperty)); }
            set { SetValue(HasCheckedItemLinksProperty, value); }
        }

        /// <summary>
        /// One shared descriptor per item, used to attach and detach value-changed handlers on the
        /// IsChecked property of individual check links.
        /// </summary>
        readonly DependencyPropertyDescriptor isCheckedDescriptor =
            DependencyPropertyDescriptor.FromProperty(BarCheckItemLink.IsCheckedProperty, typeof(BarCheckItemLink));

        /// <summary>
        /// Recomputes the flag from scratch by scanning every link, so it is correct regardless of
        /// which link changed or which event called it.
        /// </summary>
        private void OnItemLinksCheckItemIsCheckedChanged(object sender, System.EventArgs e)
        {
            foreach (BarItemLinkBase link in ItemLinks)
                if (link is BarCheckItemLink)
                    if ((link as BarCheckItemLink).IsChecked.Value)
                    {
                        // The first checked link is enough, so the scan stops here and the rest
                        // are not read.
                        this.HasCheckedItemLinks = true;
                        return;
                    };

            // Reached only when no check link is checked, for example when the collection is empty
            // or holds only non-check links.
            this.HasCheckedItemLinks = false;
            UpdateLinkHolders();
        }

        private void OnItemLinksCollectionChanged(object sender,
                                                  NotifyCollectionChangedEventArgs e)
        {

            // Only Add and Remove change subscriptions; for other actions the flag is still
            // recomputed below.
            if (e.Action == NotifyCollectionChangedAction.Add)
                foreach (object item in e.NewItems)
                    if (item is BarCheckItemLink)
                    {
                        BarCheckItemLink barCheckItem = item as BarCheckItemLink;
                        isCheckedDescriptor.AddValueChanged(barCheckItem, OnItemLinksCheckItemIsCheckedChanged);
                    }
            if (e.Action == NotifyCollectionChangedAction.Remove)
                foreach (object item in e.OldItems)
                    if (item is BarCheckItemLink)
                    {
                        BarCheckItemLink barCheckItem = item as BarCheckItemLink;
                        isCheckedDescriptor.RemoveValueChanged(barCheckItem, OnItemLinksCheckItemIsCheckedChanged);
                    }
            // Recomputing after every collection change covers a checked link being added or the
            // only checked link being removed.
            OnItemLinksCheckItemIsCheckedChanged(this, EventArgs.Empty);
        }
        public override BarItemLink CreateLink()
        {
            return new BarSubItemLinkEx();
        }

        /// <summary>
        /// Hooking here means the handler sees every link from the first one onward.
        /// </summary>
        protected override BarItemLinkCollection CreateItemLinksCollection()
        {
            BarItemLinkCollection barItemLinks = base.CreateItemLinksCollection();
            barItemLinks.CollectionChanged += OnItemLinksCollectionChanged;
            return barItemLinks;
        }

        protected override Type GetLinkType()
        {
            return typeof(BarSubItemLinkEx);
        }
    }

}
