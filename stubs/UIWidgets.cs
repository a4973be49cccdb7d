// Stand-in for the UIWidgets asset (UIWidgets, UIWidgets.Examples): ObservableList, Switch,
// DateScroller and the custom list view that the city list derives from. A value set by code
// raises no event; the host's user input (OnPointerClick, ScrollTo, Select) does.
using System;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UIWidgets
{
    /// <summary>Keeps its items in the order they are added; nothing here sets a Comparison.</summary>
    public class ObservableList<T> : Collection<T>
    {
        public Comparison<T> Comparison { get; set; }

        public void BeginUpdate() { }

        public void EndUpdate() { }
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
        /// <summary>The dates that a user can scroll to, set in the inspector.</summary>
        public DateTime DateMin { get; set; } = DateTime.MinValue;
        public DateTime DateMax { get; set; } = DateTime.MaxValue;
        public event Action<DateTime> OnDateChanged;

        public void ScrollTo(DateTime date)
        {
            Date = date;
            OnDateChanged?.Invoke(date);
        }
    }

    /// <summary>A row's component; the stand-in builds no rows.</summary>
    public class ListViewItem : MonoBehaviour { }

    public class ListViewBaseEvent : UnityEvent<int, ListViewItem> { }

    public class ListViewCustom<TItem> : MonoBehaviour
    {
        public ObservableList<TItem> DataSource { get; set; } = new ObservableList<TItem>();
        /// <summary>-1: nothing selected.</summary>
        public int SelectedIndex { get; set; } = -1;
        /// <summary>A user's pick: its index, and no row component.</summary>
        public ListViewBaseEvent OnSelect = new ListViewBaseEvent();

        public void Select(int index)
        {
            SelectedIndex = index;
            OnSelect.Invoke(index, null);
        }
    }
}

namespace UIWidgets.Examples
{
    public class ListViewCustomSample : MonoBehaviour { }
}
