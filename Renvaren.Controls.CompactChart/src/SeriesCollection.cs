namespace Renvaren.Controls.CompactChart
{
	using System;

	/// <summary>
	/// Represents the collection of Series objects of one CompactChart control.
	/// </summary>
	public class SeriesCollection : System.Collections.CollectionBase
	{
		private CompactChart Parent;

		/// <summary>
		/// Only used internaly.
		/// </summary>
		public SeriesCollection(CompactChart parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// Remove the specified series from the collection.
		/// </summary>
		/// <param name="series">The Series to remove.</param>
		public void Remove(Series series)
		{
			// Removing goes through OnRemove, which detaches the series.
			List.Remove(series);
		}

		/// <summary>
		/// Add the specified Series to the end of the collection.
		/// </summary>
		/// <param name="series">The Series to add.</param>
		/// <returns>The zero based index where the Series has been inserted.</returns>
		public int Add(Series series)
		{
			return List.Add(series);
		}

		/// <summary>
		/// Insert the specified Series to the collection.
		/// </summary>
		/// <param name="index">The zer based index where the Series is added.</param>
		/// <param name="series">The Series to add.</param>
		public void Insert(int index, Series series) 
		{
			List.Insert(index, series);
		}
  
		/// <summary>
		/// Determines wheter the specified Series is in this collection.
		/// </summary>
		/// <param name="series">The Series to find.</param>
		/// <returns>Whether the Series was in this collection or not</returns>
		public bool Contains(Series series)
		{
			return InnerList.Contains(series);
		}

		/// <summary>
		/// Returns the Series at the specified zero based index.
		/// </summary>
		public Series this[int index]
		{
			get
			{
				return (Series)InnerList[index];
			}
		}

		/// <summary>
		/// Returns the Series from the specified name
		/// </summary>
		public Series this[string name]
		{
			get
			{
				// The first series with a matching name wins; no match throws.
				foreach(Series s in InnerList)
				{
					if(s.Name == name)
					{
						return s;
					}
				}
				throw new IndexOutOfRangeException();
			}
		}

		/// <summary>
		/// Gets the number of visible Series in the collection
		/// </summary>
		public int VisibleCount
		{
			get
			{
				int cnt = 0;
				foreach(Series s in InnerList)
				{
					if(s.IsVisible)
						cnt++;
				}
				return cnt;
			}
		}

		/// <summary>
		/// Called before the list is cleared.
		/// see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnClear()
		{
			foreach(Series series in InnerList)
			{
				// Each series is detached before clearing so none keeps a parent or a Changed
				// handler.
				Unregister(series);
			}
			base.OnClear();
		}

		/// <summary>
		/// Called before a new item is inserted. see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnInsert(int index, object value)
        {
			Series series = value as Series;
			if(series == null)
			{
				throw new ArgumentException();
			}
			// A series can belong to only one chart; it must be removed from another chart first.
			if(series.Parent != null)
			{
				throw new ArgumentException();
			}
			base.OnInsert(index, value);
        }

		/// <summary>
		/// Called before the item is being changed. see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			Series series = newValue as Series;
			if(series == null)
			{
				throw new ArgumentException();
			}
			if(series.Parent != null)
			{
				throw new ArgumentException();
			}
			base.OnSet(index, oldValue, newValue);
		}

		/// <summary>
		/// Called after a new item has been inserted. see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
        {
			base.OnInsertComplete(index, value);
 			// A new series is hooked up only after the insert succeeds, so a rejected insert
 			// leaves nothing attached.
 			Register(value as Series);
		}

		/// <summary>
		/// Called after item has been changed. see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			// The replaced series is detached before the new one is attached.
			Unregister(oldValue as Series);
			Register(newValue as Series);
		}

		/// <summary>
		/// Called before the item is removed. see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			Unregister(value as Series);
			base.OnRemove(index, value);
		}

		/// <summary>
		/// Called after the item has been removed. see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			// The removed series is already detached, so the chart is invalidated here directly.
			OnSeriesChanged(value as Series);
		}

		/// <summary>
		/// Called after the entire list has been cleared. see System.Collections.CollectionBase.
		/// </summary>
		protected override void OnClearComplete()
		{
			OnSeriesChanged(null as Series);
		}

		private void Register(Series series)
		{
			series.Parent = Parent;
			series.Changed += new EventHandler(OnSeriesChanged);
			OnSeriesChanged(series);
		}

		private void Unregister(Series series)
		{
			series.Parent = null;
			series.Changed -= new EventHandler(OnSeriesChanged);
		}
		private void OnSeriesChanged(object sender, EventArgs e)
		{
			OnSeriesChanged(sender as Series);
		}

		private void OnSeriesChanged(Series series)
		{
			// Every change only marks the chart invalid; the redraw happens later.
			Parent.Valid = false;
		}
	}
}
