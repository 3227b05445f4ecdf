using System;
using System.Windows.Forms;

using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	/// <summary>
	/// Represents a collection of charts in <see cref="UIChartPanel"/>. The <see cref="UIChartCollection"/> class inherits from the <see cref="UIBaseElementCollection"/> class.
	/// </summary>
	public class UIChartCollection : UIBaseElementCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Renvaren.UICharts.UIChartCollection"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="T:Renvaren.UICharts.UIChartPanel"/> that owns this collection.</param>
		public UIChartCollection(UIChartPanel owner) :
			base(owner)
		{
		}

		/// <summary>
		/// Disposes every chart and then empties the list. It walks from the last index down, so
		/// disposing a chart that removes itself from this collection does not shift entries that
		/// are still to be visited.
		/// </summary>
		internal override void DisposeAndClear()
		{
			for (int i = this.Count - 1; i >= 0; i--)
			{
				UIChart chart = (UIChart)this.InnerList[i];
				if (chart != null)
				{
					// Detaches the chart's argument series from its X axis before Dispose, so the
					// chart does not dispose series that the component collection disposes.
					chart.AxisX.m_series = null; // chart series are not visible, they will be disposed in component collection
					chart.Dispose();
				}
			}
			// Clear runs after the loop, so OnElementRemoved is raised only for charts that are
			// already disposed.
			this.Clear();
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartCollection.GetChildIndex"]/*'/>
		public int GetChildIndex(UIChart child)
		{
			return List.IndexOf(child);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartCollection.IndexOf"]/*'/>
		public int IndexOf(UIChart value)
		{
			return List.IndexOf(value);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartCollection.Contains"]/*'/>
		public bool Contains(UIChart value)
		{
			return List.Contains(value);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartCollection.Add"]/*'/>
		public int Add(UIChart value)
		{
			return List.Add(value);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartCollection.Insert"]/*'/>
		public void Insert(int index, UIChart value)
		{
			List.Insert(index, value);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartCollection.Remove"]/*'/>
		public void Remove(UIChart value)
		{
			List.Remove(value);
		}

		/// <include file='JHtmlDoc.xml' path='JHtmlDoc/Doc[@for="UIChartCollection.Item"]/*'/>
		public new UIChart this[int index]
		{
			// An index out of range returns null instead of throwing, so callers must check the
			// result for null.
			get { return index >= 0 && index < List.Count ? (UIChart)this.InnerList[index] : null; }
			// A set with an index out of range is silently ignored.
			set { if (index >= 0 && index < List.Count) this.List[index] = value; }
		}

		/// <summary>
		/// Forwards to the owning panel, which binds the new chart to the shared X axis and
		/// schedules a relayout.
		/// </summary>
		internal override void OnElementAdded(UIElement e, int index)
		{
			((UIChartPanel)this.m_owner).OnChartAdded(new UIElementEventArgs(e));
		}

		internal override void OnElementRemoved(UIElement e, int index)
		{
			((UIChartPanel)this.m_owner).OnChartRemoved(new UIElementEventArgs(e));
		}

	}
}
