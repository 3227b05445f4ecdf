/*
 * Represents one section of an option list, which owns a lazily created collection of option items
 * and passes repaint and layout requests to that collection's owner. Appearance setters change a
 * field only when the value differs, then call Invalidate, which reaches the owner through the
 * item collection, so a section whose Items was never read repaints nothing. SetOwner records the
 * section collection the section belongs to, and ItemClicked is raised with that collection's
 * owner as sender.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Renvaren.UIElements
{
    public class OptionSection : OptionItem
	{
		private OptionSectionCollection m_section;

        private OptionItemCollection m_items;
		private Renvaren.Drawing.Alignment m_textAlignment = Renvaren.Drawing.Alignment.BottomLeft;
		private OptionLabelType m_optionRowType;
        internal int m_LabelWidth = 60;
        private int m_spacing;
        public OptionSection()
			: base( null )
		{
			m_optionRowType = OptionLabelType.Default;
		}

        public OptionSection( OptionLabelType type)
			: base(null)
		{
			m_optionRowType = type;
		}

		/// <summary>
		/// Items are disposed from last to first before the collection is cleared; both references
		/// are dropped even when disposing is false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && m_items != null)
			{
				for(int n = m_items.Count - 1; n >= 0; n--)
					m_items[n].Dispose(); 

				m_items.Clear(); 
			}

            m_items = null;
			m_section = null;

			base.Dispose( disposing );
		}

        public OptionSection(OptionSectionCollection owner) : base(null)
        {
            this.SetOwner(owner); 
			
        }
			

        internal void SetOwner(OptionSectionCollection section)
        {
            m_section = section; 
        }

        public override void Invalidate()
        {
            // Nothing is repainted unless Items has been read and its collection has an owner;
            // this section is passed as the argument.
            if(m_items != null && m_items.Owner != null)
                m_items.Owner.Invalidate(this);
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public OptionSectionCollection Owner
        {
            get { return m_section; }
        }


        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public OptionItemCollection Items
        {
            get 
            {
                // Created on first access with this section as its parent, so reading Items never
                // returns null.
                if(m_items == null)
                    m_items = new OptionItemCollection(this);
                return m_items;
            }
        }

        [XmlAttribute()]
        [DefaultValue(false)]
        public bool WrapText
        {
            get{return ((m_flags&InternalOptionItemFlags.WrapText) != 0);	}
            set
            {
                if( WrapText != value )
                {
                    if(value)
                        m_flags |= InternalOptionItemFlags.WrapText;
                    else
                        m_flags &= ~InternalOptionItemFlags.WrapText;
                    // With the AutoHeight flag set the height is recomputed through
                    // RefreshAutoHeight; otherwise only a repaint is requested.
                    if((m_flags&InternalOptionItemFlags.AutoHeight) != 0)
                        RefreshAutoHeight();
                    else
                        Invalidate();
                }
            }
        }

        [XmlIgnore]
        public virtual Renvaren.Drawing.Alignment TextAlignment
        {
            get { return m_textAlignment; }
            set
            {
                if(m_textAlignment != value)
                {
                    m_textAlignment = value;
                    Invalidate();
                }
            }
        }

        [XmlAttribute]
        public OptionLabelType OptionLabelType
        {
            get { return m_optionRowType; }
            set
            {
                if (m_optionRowType != value)
                {
                    m_optionRowType = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Follows the designer ShouldSerialize/Reset pattern: OptionLabelType is serialized only
        /// when it is not Default, and ResetOptionLabelType restores Default through the setter,
        /// which also invalidates.
        /// </summary>
        protected virtual
        bool ShouldSerializeOptionLabelType()
        {
            return m_optionRowType != OptionLabelType.Default;
        }

        public virtual
        void ResetOptionLabelType()
        {
            this.OptionLabelType = OptionLabelType.Default;
        }		

        [XmlAttribute]
        public int LabelCellWidth
        {
            get { return m_LabelWidth; }
            set
            {
                if (m_LabelWidth != value)
                {
                    m_LabelWidth = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// LabelCellWidth is written out only when it differs from DPIScaleX(60).
        /// </summary>
        protected
        bool ShouldSerializeLabelCellWidth()
        {
            return m_LabelWidth != Constants.DPIScaleX(60);
        }

        [XmlAttribute]
        [DefaultValue(0)]
        public int Spacing
        {
            get { return m_spacing; }
            set
            {
                if (m_spacing != value)
                {
                    m_spacing = value;
                    // A spacing change asks the owner for a full layout update rather than a
                    // repaint; like Invalidate, this only happens once Items exists and has an
                    // owner.
                    if (m_items != null && m_items.Owner != null)
                        m_items.Owner.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Occurs when the item was clicked.
        /// </summary>
        public event UIOptionActionEventArgsHandler ItemClicked;
        /// <summary>
        /// Handlers receive m_section.Owner as sender and the clicked label inside
        /// UIOptionActionEventArgs; with no subscribers nothing is raised.
        /// </summary>
        internal void OnItemClick(OptionLabel item)
        {
            if (ItemClicked != null)
                ItemClicked(m_section.Owner, new UIOptionActionEventArgs(item));
        }
	}
}
