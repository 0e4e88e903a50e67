/*
 * Attached properties that add two behaviors to a ListBox. SelectedItems keeps an IList in step
 * with the selection both ways: setting it creates a ListBoxSelectedItemsBehavior for that
 * ListBox. The behavior copies the list into the selection on Loaded, on DataContext change and on
 * collection changes, and copies the selection back into the list on SelectionChanged.
 * FirstVisibleItem, on its first set, hooks the ListBox's ScrollChanged so scrolling writes the
 * ListBox's first visible item back to the property; a value set from outside is passed on to the
 * ListBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace BelsaTra.GarmeRix
{
    public static class ListBoxHelper
    {
        /// <summary>
        /// Holds the behavior currently attached to a ListBox, so a later SelectedItems assignment
        /// can find and detach it.
        /// </summary>
        private static readonly DependencyProperty SelectedItemsBehaviorProperty =
           DependencyProperty.RegisterAttached("SelectedItemsBehavior",
                                               typeof(ListBoxSelectedItemsBehavior), typeof(ListBox));

        /// <summary>
        /// The change callback ignores objects that are not a ListBox, so setting it elsewhere has
        /// no effect.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
           DependencyProperty.RegisterAttached("SelectedItems", typeof(IList), typeof(ListBoxHelper),
                                               new PropertyMetadata(null, ItemsPropertyChanged));

        public static void SetSelectedItems(ListBox listBox, IList list)
        {
            listBox.SetValue(SelectedItemsProperty, list);
        }

        public static IList GetSelectedItems(ListBox listBox)
        {
            return listBox.GetValue(SelectedItemsProperty) as IList;
        }

        private static void ItemsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBox listBox = d as ListBox;
            if (listBox != null)
            {
                attachSelectedItemsBehavior(listBox, e.NewValue as IList);
            }
        }

        private static void attachSelectedItemsBehavior(ListBox target, IList list)
        {
            ListBoxSelectedItemsBehavior behavior = target.GetValue(SelectedItemsBehaviorProperty) as
                 ListBoxSelectedItemsBehavior;

            // A later assignment, such as a binding after a DataContext change, replaces the
            // behavior, so only the list assigned last is synced; a null list syncs none.
            if (behavior != null)
            {
                behavior.Detach();
            }
            behavior = list == null ? null : new ListBoxSelectedItemsBehavior(target, list);
            target.SetValue(SelectedItemsBehaviorProperty, behavior);
        }

        /// <summary>
        /// There is one instance per ListBox and list. Its handlers are held by the ListBox's
        /// events, and also by the list when it raises CollectionChanged, which keeps it alive
        /// until Detach.
        /// </summary>
        private class ListBoxSelectedItemsBehavior
        {
            private readonly ListBox _listBox;
            private readonly IList _boundList;

            public ListBoxSelectedItemsBehavior(ListBox listBox, IList boundList)
            {
                _boundList = boundList;
                _listBox = listBox;
                _listBox.Loaded += OnLoaded;
                _listBox.DataContextChanged += OnDataContextChanged;
                _listBox.SelectionChanged += OnSelectionChanged;

                INotifyCollectionChanged notifyCollection = boundList as INotifyCollectionChanged;
                if (notifyCollection != null)
                {
                    notifyCollection.CollectionChanged += OnCollectionChanged;
                }

                // A list that replaces another arrives after Loaded, so it is applied here.
                if (_listBox.IsLoaded)
                {
                    UpdateListBoxSelection();
                }
            }

            /// <summary>
            /// Unhooks every event the constructor hooked, so the old list is no longer synced.
            /// </summary>
            public void Detach()
            {
                _listBox.Loaded -= OnLoaded;
                _listBox.DataContextChanged -= OnDataContextChanged;
                _listBox.SelectionChanged -= OnSelectionChanged;

                INotifyCollectionChanged notifyCollection = _boundList as INotifyCollectionChanged;
                if (notifyCollection != null)
                {
                    notifyCollection.CollectionChanged -= OnCollectionChanged;
                }
            }

            /// <summary>
            /// SelectionChanged is unhooked while the selection is set, so the changes made here do
            /// not run OnSelectionChanged and clear and rewrite the bound list.
            /// </summary>
            private void UpdateListBoxSelection()
            {
                _listBox.SelectionChanged -= OnSelectionChanged;
                if (_listBox.SelectionMode == SelectionMode.Single)
                {
                    // In Single mode only the first element counts: a bound list [B, C] selects B.
                    if (_boundList.Count > 0)
                        _listBox.SelectedItem = _boundList[0];
                    else
                        _listBox.SelectedItem = null;
                }
                else
                {
                    _listBox.SelectedItems.Clear();
                    foreach (object item in _boundList)
                    {
                        // IndexOf matches by equality, and the instance taken from Items is the
                        // one selected; bound items not found are skipped. Example: bound [B, X]
                        // with Items [A, B, C] finds B at index 1 and selects only B.
                        int index = _listBox.Items.IndexOf(item);
                        if (index >= 0)
                            _listBox.SelectedItems.Add(_listBox.Items[index]);
                    }
                }
                _listBox.SelectionChanged += OnSelectionChanged;
            }

            private void OnLoaded(object sender, RoutedEventArgs e)
            {
                UpdateListBoxSelection();
            }

            private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
            {
                UpdateListBoxSelection();
            }

            private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                UpdateListBoxSelection();
            }

            /// <summary>
            /// CollectionChanged is unhooked first because Clear and Add would otherwise raise it
            /// and run UpdateListBoxSelection, which would push a half-built list back into the
            /// ListBox.
            /// </summary>
            private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
            {
                INotifyCollectionChanged notifyCollection = _boundList as INotifyCollectionChanged;
                if (notifyCollection != null)
                {
                    notifyCollection.CollectionChanged -= OnCollectionChanged;
                }

                // The list is cleared and refilled rather than patched from the added and removed
                // items, so afterwards it holds exactly the current selection in SelectedItems
                // order.
                _boundList.Clear();

                if (_listBox.SelectionMode == SelectionMode.Single)
                {
                    if (_listBox.SelectedItem != null)
                        _boundList.Add(_listBox.SelectedItem);
                }
                else
                {
                    foreach (object item in _listBox.SelectedItems)
                    {
                        _boundList.Add(item);
                    }
                }

                if (notifyCollection != null)
                {
                    notifyCollection.CollectionChanged += OnCollectionChanged;
                }
            }
        }

        /// <summary>
        /// ListBoxes whose scroll handler is already attached, so it is added only once; held
        /// weakly, so a ListBox of a closed view can still be collected.
        /// </summary>
        private static ConditionalWeakTable<ListBox, object> _listBoxes = new ConditionalWeakTable<ListBox, object>();
        /// <summary>
        /// Two-way by default, so a binding receives the item written back on scroll.
        /// </summary>
        public static readonly DependencyProperty FirstVisibleItemProperty = DependencyProperty.RegisterAttached(
           "FirstVisibleItem", typeof(object), typeof(ListBoxHelper),
               new FrameworkPropertyMetadata() { PropertyChangedCallback = OnFirstVisibleItemChanged, BindsTwoWayByDefault = true });

        public static object GetFirstVisibleItem(DependencyObject d)
        {
            return d.GetValue(FirstVisibleItemProperty);
        }

        public static void SetFirstVisibleItem(DependencyObject d, object value)
        {
            d.SetValue(FirstVisibleItemProperty, value);
        }

        /// <summary>
        /// Any element other than a ListBox throws. Each change makes sure the scroll handler is
        /// attached, and when the new value differs by reference from the old one, it is passed to
        /// the ListBox through SetFirstVisibleItem.
        /// </summary>
        private static void OnFirstVisibleItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBox listBox = d as ListBox;
            if (listBox == null)
                throw new InvalidOperationException("The FirstVisibleItem attached property can only be applied to ListBox controls.");
            attachFirstVisibleItemBehaviour(listBox);
            if (e.OldValue != e.NewValue)
            {
                listBox.SetFirstVisibleItem(e.NewValue);
            }
        }

        public static void attachFirstVisibleItemBehaviour(ListBox listBox)
        {
            object attached;
            // The stored value is null and unused; the key's presence alone marks the ListBox as
            // already hooked.
            if (!_listBoxes.TryGetValue(listBox, out attached))
            {
                _listBoxes.Add(listBox, null);
                // Added on the ListBox, so it receives ScrollChanged bubbling up from the
                // ScrollViewer inside it.
                listBox.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ScrollChanged));
            }
        }

        private static void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            // Nothing is written back while the ListBox has no items or GetPanel returns null.
            if (listBox.Items.Count > 0 && listBox.GetPanel() != null)
            {
                SetFirstVisibleItem(listBox, listBox.GetFirstVisibleItem());
            }
        }
    }
}
