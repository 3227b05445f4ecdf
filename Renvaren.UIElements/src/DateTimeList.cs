namespace Renvaren.UIElements
{
	using System.Windows.Forms;
	using Renvaren.UIElements.Themes;

	#region DateTimeList
	/// <summary>
	/// Numeric labels for a selection wheel: item i shows (FirstValue + i) * Step, or an entry of
	/// OptionalValues offset by IndexShift.
	/// </summary>
	internal class DateTimeList
	{
		#region Fields
		private int m_firstValue;
		private int m_itemCount;
		private int m_indexShift;
		private object[] m_optionalValues;
		private int m_step = 1;
		public string TextFormat = "{0:00}";
		#endregion

		#region Empty Ctor
		public DateTimeList()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Count is divided by step, so 60 with step 5 gives 12 items. Returns true when first
		/// value or count changed.
		/// </summary>
		public bool SetItemCount(int firstValue, int count, int step)
		{
			int prValue = this.m_firstValue;
			int prCount = this.m_itemCount;
			this.m_step = step;
			m_firstValue = firstValue;
			m_itemCount = count / this.m_step;
			return (prValue != m_firstValue || prCount != m_itemCount);
		}
		#endregion

		#region Properties
		public object[] OptionalValues
		{
			get { return this.m_optionalValues; }
			set { this.m_optionalValues = value; }
		}

		public int FirstValue
		{
			get { return m_firstValue; }
		}

		public int IndexShift
		{
			get { return this.m_indexShift; }
			set
			{
				// The new value is tested, so a bad one never blocks later ones. A shift may reach
				// past the item count (months from October give 3 items and shift 9); the indexer
				// checks the shifted index against OptionalValues.
				if (value >= 0)
					this.m_indexShift = value;
			}
		}

		public int Step
		{
			get { return this.m_step; }
		}

		public virtual string this[int index]
		{
			get
			{
				if (m_optionalValues != null)
				{
					index += this.m_indexShift;
					if (index < 0 || index >= this.m_optionalValues.Length)
						return null;
					else
						return (string)m_optionalValues[index];
				}
				else
					return string.Format(this.TextFormat, (FirstValue + index) * Step);
			}
		}

		public int Count
		{
			get { return m_itemCount; }
		}
		#endregion
	}
	#endregion
}
