// Stand-in for the UIWidgets asset (UIWidgets, UIWidgets.Examples): ObservableList, Switch,
// DateScroller and the custom list view that the city list derives from. A value set by code
// raises no event; the host's user input (OnPointerClick, ScrollTo, Select) does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UIWidgets
{
    public class ObservableList<T> : Collection<T>
    {
        int updating;

        /// <summary>When set, the list keeps its items in this order.</summary>
        public Comparison<T> Comparison { get; set; }

        public void BeginUpdate() => updating++;

        public void EndUpdate()
        {
            updating--;
            sort();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            sort();
        }

        void sort()
        {
            if (updating == 0 && Comparison != null)
                ((List<T>)Items).Sort(Comparison);
        }
    }

    public class Switch : MonoBehaviour, IPointerClickHandler
    {
        public bool IsOn { get; private set; }
        public event Action<bool> OnValueChanged;

        public void SetStatus(bool isOn, bool animate) => IsOn = isOn;

        public void OnPointerClick()
        {
            IsOn = !IsOn;
            OnValueChanged?.Invoke(IsOn);
        }
    }

    public class DateScroller : MonoBehaviour
    {
        public DateTime Date { get; set; } = new DateTime(1, 1, 1);
        public event Action<DateTime> OnDateChanged;

        public void ScrollTo(DateTime date)
        {
            Date = date;
            OnDateChanged?.Invoke(date);
        }
    }

    public class ListViewCustom<TItem> : MonoBehaviour
    {
        public ObservableList<TItem> DataSource { get; set; } = new ObservableList<TItem>();
        /// <summary>-1: nothing selected.</summary>
        public int SelectedIndex { get; set; } = -1;
        public event Action<int, TItem> OnSelect;

        public void Select(int index)
        {
            TItem item = DataSource[index];
            SelectedIndex = index;
            OnSelect?.Invoke(index, item);
        }
    }
}

namespace UIWidgets.Examples
{
    public class ListViewCustomSample : MonoBehaviour { }
}
