/*
 * Implements a button bar that tracks one selected item and lets the user drag the row of items
 * when it is longer than the bar. Selection goes through Select, which clamps the index and hands
 * off to OnSelect; OnSelect raises the cancellable SelectedIndexChanging, updates m_selectedIndex,
 * raises SelectedIndexChanged and repaints the old and new items. In the default scroll mode, a
 * mouse move shifts m_scrollPos by the drag distance once a small threshold is passed. On mouse
 * up, FinishScroll turns the drag into whole-item steps of m_firstVisible and ScrollToFirstItem
 * eases the remainder back to zero. In panoramatic mode a nested PanoramaGesture takes over the
 * mouse and check handlers and maps scroll positions to item indexes proportionally, so dragging
 * also selects the item under the scroll position.
 */
namespace Renvaren.UIElements
{
    using Renvaren.UIElements.Controls;
    using Renvaren.UIElements.Effects;
    using Renvaren.UIElements.Themes;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.Drawing;
    /// <summary>
    /// ToolBar class
    /// </summary>
    /// <remarks>
    /// A toolbar control is a container that is used to house a set of bar items.
    /// It keeps track of the selected item and supports scrolling of the items either
    /// by a swipe gesture or in a panoramatic mode.
    /// </remarks>
	public class UIToolBar : UIBaseButtonBar
	{
		#region Private fields
		/// <summary>
		/// Changed only through ScrollMode, whose setter also creates or drops m_panoramaGestures
		/// to match.
		/// </summary>
		private ToolbarScrollMode m_toolbarScrollMode;
		/// <summary>
		/// Non-null exactly while ScrollMode is Panoramatic; most handlers branch on this null
		/// check to choose between the panorama path and the default drag path.
		/// </summary>
		private PanoramaGesture m_panoramaGestures = null;
        #endregion

        #region Public Properties
	    /// <summary>
	    /// When false, OnSelect and OnItemChecked put m_selectedIndex back to -1 after the change
	    /// is reported, so no item stays drawn as selected.
	    /// </summary>
	    private bool m_bShowSelection = true;

        #endregion

        #region Public Methods and Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UIToolBar" /> class.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="name">The name.</param>
        internal UIToolBar(UIStyle style, string name)
            : base(style, name)
        {
            // These defaults are the values ShouldSerializeSeparatorThickness and
            // ShouldSerializeTextImageRelation treat as unchanged, so a toolbar left at its
            // defaults writes neither property.
            m_separatorThickness = 0;
            m_textImageRelation = Renvaren.UIElements.TextImageRelation.ImageAboveText;
            // Stretches across the parent and docks to its bottom edge.
            m_layout.HorizontalAlignment = HAlignment.Stretch;
            m_layout.VerticalAlignment = VAlignment.Bottom;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIToolBar" /> class.
        /// </summary>
        public UIToolBar() : this(null, null) { }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Determines whether [should serialize text image relation].
        /// </summary>
        /// <returns><c>true</c> if [should serialize text image relation]; otherwise, <c>false</c>.</returns>
        protected override bool ShouldSerializeTextImageRelation()
        {
            // Written out only when it differs from the ImageAboveText default set in the
            // constructor.
            return TextImageRelation != TextImageRelation.ImageAboveText;
        }


        /// <summary>
        /// Determines whether [should serialize separator thickness].
        /// </summary>
        /// <returns><c>true</c> if [should serialize separator thickness]; otherwise, <c>false</c>.</returns>
        protected override bool ShouldSerializeSeparatorThickness()
        {
            // Written out only when it differs from the zero thickness set in the constructor.
            return SeparatorThickness != 0;
        }
		#endregion

        #region Public Methods

        /// <summary>
        /// Selection captured at mouse down in the default mode, restored if the press is canceled
        /// and set back to -1 on mouse up.
        /// </summary>
        private int oldSelection = -1;

        /// <summary>
        /// Gets or sets the height of the button on toolbar.
        /// </summary>
        /// <value>The height of the button on toolbar.</value>
        [DefaultValue(0)]
        [XmlAttribute]
        public int ButtonSize
        {
            get {
                return m_buttonSize;
            }
            set
            {
                // Re-layout runs only on a real change, so assigning the same size does not
                // trigger Rearrange.
                if (m_buttonSize != value)
                {
                    m_buttonSize = value;
                    Rearrange();
                }
            }
        }
        /// <summary>
        /// Gets or sets the button spacing.
        /// </summary>
        /// <value>The spacing between icons in toolbar.</value>
        [XmlAttribute]
        [DefaultValue(0)]
        public int ButtonSpacing
        {
            get {
                return m_buttonSpacing;
            }
            set
            {
                // Same guard as ButtonSize: only a new spacing rearranges the items.
                if (m_buttonSpacing != value)
                {
                    m_buttonSpacing = value;
                    Rearrange();
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show selection].
        /// </summary>
        /// <value><c>true</c> if shows the current selected item in toolbar; otherwise, <c>false</c>.</value>
        [XmlAttribute]
        [DefaultValue(true)]
        public bool ShowSelection
        {
            get { return m_bShowSelection; }
            // The setter does not repaint or clear the current selection; the flag is read on the
            // next selection change in OnSelect or OnItemChecked.
            set { m_bShowSelection = value; }
        }
        /// <summary>
        /// Gets or sets the index of the selected item in toolbar.
        /// </summary>
        /// <value>The index of the selected.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set
            {
                // Assigning the current value does nothing; any other value goes through Select
                // with no animation, which clamps it, so 10 on a bar of four items becomes 3.
                if (m_selectedIndex != value)
                {
                    Select(value, 0 );
                }
            }
        }

        /// <summary>
        /// Gets or sets the scroll mode.
        /// </summary>
        /// <value>The scroll mode.</value>
        [DefaultValue(ToolbarScrollMode.Default), XmlAttribute]
        public ToolbarScrollMode ScrollMode
        {
            get {
                return m_toolbarScrollMode;
            }
            set
            {
                if (m_toolbarScrollMode != value) {
                    // The old selection is kept while the index and first visible item are reset
                    // to the start. Reselecting it afterwards lets Select place it under the new
                    // mode; in panoramatic mode that moves m_scrollPos to the item. If the old
                    // index was 0, OnSelect sees no change and raises no events.
                    int oldSel = m_selectedIndex;
                    m_toolbarScrollMode = value;
                    m_selectedIndex = 0;
                    m_firstVisible = 0;
                    if (value == ToolbarScrollMode.Panoramatic)
                        m_panoramaGestures = new PanoramaGesture(this);
                    else
                        m_panoramaGestures = null;
                    Invalidate();
                    Select(oldSel, 0);
                }
            }
        }

        /// <summary>
        /// Invalidates the BarItem for given index in UIToolBarItem collection.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        public void Invalidate(int itemIndex)
        {
            // Indexes outside the collection, including -1 for no selection, are ignored.
            if (itemIndex >= 0 && itemIndex < Items.Count)
                InvalidateContent(GetBounds( Items[itemIndex]));
        }
        internal override void ResetScrollPos()
        {
            // Only the default mode snaps back; in panoramatic mode the scroll position encodes
            // the selected item and is kept.
            if (m_toolbarScrollMode == ToolbarScrollMode.Default)
                m_scrollPos = ResetedScrollPos;
        }

        /// <summary>
        /// Called when [layout updated].
        /// </summary>
        protected internal override void OnLayoutUpdated()
        {
            // A new layout changes the bar and item extents that PanoramaGesture caches, so they
            // are re-read here.
            base.OnLayoutUpdated();
            if (m_panoramaGestures != null)
                m_panoramaGestures.Reset();
        }

        /// <summary>
        /// Draws UIBarItem to UIPaintEventArgs.
        /// </summary>
        /// <param name="e">The <see cref="UIPaintEventArgs" /> instance containing the event data.</param>
        /// <param name="index">Index of the item.</param>
        /// <param name="item">The UIBarItem.</param>
        /// <param name="rect">The Rectangle as drawing area.</param>
        /// <param name="bChecked">if set to <c>true</c> [b checked].</param>
        protected override void DrawItem(UIPaintEventArgs e, int index, UIBarItem item, Rectangle rect, bool bChecked)
        {
            // Normally the selected item is drawn pressed. In the default mode, while the mouse is
            // held and no drag has started (scroll position still at its reset value), the item
            // under the pointer is drawn pressed instead; once dragging begins the selected item
            // is shown again.
            bool pressed = index == m_selectedIndex;
            if (m_panoramaGestures == null && UIElementControl.MouseGesture.IsMouseDown)
                pressed = m_scrollPos == ResetedScrollPos? index == this.m_focusedButton: pressed ;
            base.DrawItem(e, index, item, rect, pressed);
        }

        /// <summary>
        /// Selects the UIBarItem with given iindex in UIBarItemCollection.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="animationDelay">The animation delay.</param>
        /// <returns><c>true</c> if changed</returns>
        public bool Select(int index, int animationDelay)
        {
            // Clamp into the collection; with no items both steps run and the index ends up -1.
            if (index < 0)
                index = 0;
            if (index >= Items.Count)
                index = Items.Count - 1;
            // Panoramatic path: if the current scroll position maps to another item, jump to the
            // position of the requested one and repaint, then apply the selection.
            if (m_panoramaGestures != null)
            {
                if (m_panoramaGestures.ScrollPosToIndex(m_scrollPos) != index) {
                    int sPos = m_scrollPos;
                    m_scrollPos =  m_panoramaGestures.IndexToScrollPos(index);
                    if (sPos != m_scrollPos)
                        Invalidate();
                }

                return OnSelect(index, animationDelay);
            }
            // Default path: reselecting the current item while the bar is dragged off its reset
            // position brings the bar back, animated or at once, and reports no change. Any other
            // request goes to OnSelect.
            if (m_selectedIndex == index && m_scrollPos != ResetedScrollPos)
            {
                if (animationDelay > 0)
                    AnimateScroll(index, animationDelay);
                else
                {
                    ResetScrollPos();
                    InvalidateContent();
                }
            }
            else return OnSelect(index, animationDelay);
            // Reached only when the current item was reselected to undo a drag.
            return false;
        }

        /// <summary>
        /// Called when [item property changed].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="name">The name.</param>
        internal override void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
        {
            // Check changes drive selection: checking an item selects it. Unchecking the selected
            // item passes -1 to Select, whose clamp turns it into 0 when the bar has items.
            if (name == BarItemPropertyName.Check)
            {
                int i = Items.IndexOf(item);
                if (i >= 0)
                {
                    if (item.Check)
                        Select(i, 0);
                    else if (i == m_selectedIndex)
                        Select(-1, 0);
                }

            }
            // The base handler and ItemPropertyChanged run after the selection has been updated,
            // so listeners see the new SelectedIndex.
            base.OnItemPropertyChanged(item, name);
            if(ItemPropertyChanged!= null)
                ItemPropertyChanged(this, new BarItemPropertyChangedEventArgs(item, name));
        }

	    private bool OnSelect(int index, int animationDelay)
        {
            // Nothing happens for an unchanged index or when a SelectedIndexChanging handler sets
            // Cancel; both return false.
            if (m_selectedIndex != index)
            {
                SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs(index, m_selectedIndex, ChangeAction.None);
                OnSelectedIndexChanging(e);
                if (!e.Cancel)
                {
                    int oldIndex = m_selectedIndex;
                    // Cleared while the old item is repainted and any scroll animation runs, so
                    // repaints in that span (AnimateScroll calls Update) show no item as selected.
                    m_selectedIndex = -1;
                    if (animationDelay > 0)
                        AnimateScroll(index, animationDelay);
                    else if(oldIndex >=0)
                        Invalidate(oldIndex);
                    ResetScrollPos();
                    m_selectedIndex = index;
                    // SelectedIndexChanged handlers see the new index even when ShowSelection is
                    // false; it is cleared only after they return.
                    OnSelectedIndexChanged(EventArgs.Empty);
                    if (!m_bShowSelection)
                        m_selectedIndex = -1;
                    if (index >= 0)
                        Invalidate(index);
                    // Forces the pending repaints to happen now rather than on the next paint
                    // cycle.
                    Update();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called when [item checked].
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        /// <param name="action">The action.</param>
        internal override void OnItemChecked(int itemIndex, CheckAction action)
        {
            UIBarItem item = Items[itemIndex];
            // In panoramatic mode the gesture object handles every check action itself.
            if (m_panoramaGestures != null) 
                m_panoramaGestures.OnItemChecked(itemIndex, action);
            else if (action == CheckAction.MouseDown)
            {
                // Default mode, press: remember the selection for a possible cancel and repaint
                // both the pressed item and the selected one, since DrawItem draws the item under
                // the pointer as pressed while the button is down.
                oldSelection = m_selectedIndex;
                Invalidate(item);
                if (m_selectedIndex != -1)
                    Invalidate(m_selectedIndex);
            }
            else if (action == CheckAction.MouseUp)
            {
                // Release: try to select the item. If OnSelect reports no change (same item or
                // canceled), the selected item is repainted so it drops the pressed look.
                oldSelection = -1;
                Invalidate(item);
                if (!OnSelect(itemIndex, 0))
                {
                    if (m_selectedIndex >= 0)
                        Invalidate(m_selectedIndex);
                }
            }
            else if (action == CheckAction.Canceled)
            {
                // Cancel restores the selection from mouse down, or no selection when
                // ShowSelection is false, and returns before the clean-up below.
                OnSelect(m_bShowSelection ? oldSelection : -1, 0);
                Invalidate();
                return;
            }
            // When ShowSelection is false, a release leaves no item marked; this also covers the
            // case where OnSelect reported no change.
            if (action == CheckAction.MouseUp && !m_bShowSelection && m_selectedIndex != -1)
            {
                m_selectedIndex = -1;
                Invalidate(item);
	        }
	    }


		#endregion
		#region Events
        /// <summary>
        /// Occurs when the SelectedIndex changing.
        /// </summary>
        public event SelectedIndexChangingEventHandler SelectedIndexChanging;
        /// <summary>
        /// Occurs when the SelectedIndex changed.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Occurs when a property of one of children items of this toolbar has changed.
        /// </summary>
        public event BarItemPropertyChangedEventHandler ItemPropertyChanged;
        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the <see cref="SelectedIndexChanging" /> event.
        /// </summary>
        /// <param name="e">The <see cref="SelectedIndexChangingEventArgs" /> instance containing the event data.</param>
        /// <seealso cref="SelectedIndexChangingEventHandler" />
        protected virtual void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
        {
            // Raised before the index changes; setting Cancel on the arguments stops the change in
            // OnSelect.
            if (SelectedIndexChanging != null)
                SelectedIndexChanging(this,e);
        }
        /// <summary>
        /// Raises the <see cref="SelectedIndexChanged" /> event.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs" /> that contains the
        /// event data.</param>
        /// <seealso cref="SelectedIndexChangingEventHandler" />
        protected virtual void OnSelectedIndexChanged(System.EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseDown(UIMouseEventArgs e)
        {
            // A new press starts a new drag, so the offset from any earlier drag is dropped.
            m_gestureOffset = 0;
            if (m_panoramaGestures != null)
                m_panoramaGestures.OnMouseDown(e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Negative of the drag distance at the moment a drag started, so the scroll position
        /// starts at zero and follows only the movement after that.
        /// </summary>
        int m_gestureOffset = 0;
        /// <summary>
        /// Called when bar gesture is fired.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            if (m_panoramaGestures != null)
            {
                m_panoramaGestures.OnMouseMove(e);
                return;
            }

            // Signed distance moved along the bar's axis since the mouse went down.
            int totX = m_orientation == Orientation.Horizontal ? e.Location.X - e.MouseDownLocation.X : e.Location.Y - e.MouseDownLocation.Y;
            // A drag starts only when there are items, the last item reaches past the content
            // extent and the pointer has moved at least 10 DPI-scaled units.
            if (m_scrollPos == ResetedScrollPos)
            {

                if (Items.Count <= 0)
                    return;

                int max = m_orientation == 0 ? ContentSize.Width : ContentSize.Height;
                if (Items[Items.Count - 1].Right <= max)
                    return;

                if (Math.Abs(totX) < Constants.DPIScaleX(10))
                    return;

                // Example: the drag starts at totX -12, so the offset is 12 and the position
                // starts at 0; a later move to -40 gives a scroll position of -28.
                m_gestureOffset = -totX;
                totX += m_gestureOffset;
            }
            else
                totX += m_gestureOffset;
            // Repaint only when the position actually moves.
            if (m_scrollPos != totX)
            {
                m_scrollPos = totX;
                Invalidate();
            }

        }


        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs" /> that contains the event data.</param>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
            // Panoramatic release goes to the gesture object, then to the base handler.
            if (m_panoramaGestures != null)
            {
                m_panoramaGestures.OnMouseUp(e);
                base.OnMouseUp(e);
                return;
            }
            // After a drag the bar snaps to an item boundary, and base.OnMouseUp is not called on
            // that release.
            if (m_scrollPos != ResetedScrollPos)
                FinishScroll();
            else
                base.OnMouseUp(e);
        }
        #endregion
        #region Private metods
        /// <summary>
        /// Turns a drag offset into whole-item changes of m_firstVisible, leaving a remainder that
        /// ScrollToFirstItem animates to zero.
        /// </summary>
        private void FinishScroll()
        {
            int count = Items.Count;
            if (count > 0 && m_scrollPos != ResetedScrollPos)
            {

                // Dragged toward the start: step m_firstVisible back, taking each item's size plus
                // spacing off the offset. Example: offset 50, 40-wide items, spacing 4,
                // m_firstVisible 3: 50-44=6 gives 2, then 6-44=-38 gives 1 and stops, leaving -38
                // to animate.
                if ( m_scrollPos > 0)
                {
                    if ( m_firstVisible > 0)
                    {
                        while (m_firstVisible > 0 && m_scrollPos > 0)
                            m_scrollPos -= m_buttonSpacing + Items[--this.m_firstVisible].m_size;
                    }

                }
                else if ( m_scrollPos < 0)
                {
                    // Dragged toward the end: lastVisible walks back from the last item while the
                    // span from the previous item's start to the end of the last item still fits
                    // the bar. It bounds how far m_firstVisible may advance, so forward scrolling
                    // stops once the tail fits.
                    UIBarItem item = Items[count - 1];
                    int lastVisible = count - 1;
                    int barSize = Orientation !=  0? ContentSize.Height : ContentSize.Width;
                    int end = item.m_position + item.m_size;
                    while (lastVisible > 0 && end - Items[lastVisible - 1].m_position < barSize)
                        --lastVisible;
                    // Advance m_firstVisible, adding each passed item's size plus spacing until
                    // the offset is no longer negative.
                    while (m_firstVisible < lastVisible && m_scrollPos < 0)
                        m_scrollPos += m_buttonSpacing + Items[m_firstVisible++ ].m_size;
                }
                ScrollToFirstItem();
            }
        }

        /// <summary>
        /// Eases m_scrollPos from its current value to 0 over about 300 ms with a cubic curve. It
        /// polls the tick count in a blocking loop and repaints synchronously at each new position.
        /// </summary>
        private void ScrollToFirstItem()
        {
            if (m_scrollPos != ResetedScrollPos)
            {
                uint animationTime = 300;
                if (m_firstVisible < 0)
                    m_firstVisible = 0;

                IEffectMath ef = new PositiveCubicFunc();
                double step = 0;
                // Tick counts are read as unsigned so that now - start stays a non-negative
                // elapsed time.
                uint start = (uint)Environment.TickCount;
                uint end;
                uint now = start;
                int orgPos = m_scrollPos;
                int destPos = 0;


                end = start + animationTime;
                // The step is scaled by the curve value at the full duration, so the position
                // reaches destPos when the elapsed time reaches 300. Example: orgPos -38 gives
                // step 38/Function(300), so -38 + Function(300)*step = 0.
                animationTime = (uint)ef.Function(animationTime);
                step = (double)(destPos - orgPos)/ animationTime;
                
                while (end > (now = (uint)Environment.TickCount))
                {
                    int time = (int)ef.Function((now - start));
                    int pos = orgPos + (int)(time * step);
                    if (pos != m_scrollPos)
                    {
                        m_scrollPos = pos;

                        InvalidateContent();
                        Update();
                    }
                }
                // The loop can end short of the target, so the final position is set to exactly 0.
                if(m_scrollPos != 0) 
                {
                    m_scrollPos = 0;
                    InvalidateContent();
                }
            }
        }
        /// <summary>
        /// Clamps the target item and runs a blocking loop for animationTime milliseconds. The loop
        /// computes eased positions from orgPos toward destPos and repaints on any change, then
        /// resets the scroll position in the default mode.
        /// </summary>
        private void AnimateScroll(int newSel, int animationTime)
        {
            if (animationTime > 0)
            {
                if (newSel < 0)
                    newSel = 0;
                else if (newSel >= Items.Count)
                    newSel = Items.Count - 1;
                // A negative index here means the bar has no items; this returns without resetting
                // the scroll position.
                if (newSel < 0)
                    return;
                IEffectMath ef = new PositiveCubicFunc();

                double step;
                int start = Environment.TickCount;
                int end;
                int now = start;
                // The reset position is taken as origin 0 for the animation.
                int orgPos = m_scrollPos == ResetedScrollPos ? 0 : m_scrollPos;
                int destPos = 0;


                end = start + animationTime;
                destPos = orgPos;
                animationTime = (int)ef.Function(animationTime);
                step = (double)(destPos - orgPos) / animationTime;

                while (end > (now = Environment.TickCount))
                {
                    int time = (int)ef.Function(now - start);
                    int pos = orgPos + (int)(time * step);
                    if (pos != orgPos)
                    {
                        m_scrollPos = pos;
                        InvalidateContent();
                        Update();
                    }
                }
            }
            // Also reached when animationTime is zero or negative, so the call still snaps a
            // dragged bar back.
            ResetScrollPos();
        }
        #endregion
        #region Appearances
        /// <summary>
        /// Default look: dark background, light toolbar font and top-centered text. The item
        /// template gets a gray pressed background with the selected-toolbar font in white, and the
        /// style's disabled text color.
        /// </summary>
        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
               Colors colors = style.DefaultColors;

            m_textAlignment = Renvaren.Drawing.Alignment.TopCenter;

            Color back = Color.FromArgb(48, 48, 48);
            p.Brush.SetBrush(new GradientColor(back, Renvaren.Drawing.FillDirection.Vertical), back, 1, false);
            p.SetText(style.DefaultFonts.Toolbar, Color.FromArgb(208, 208, 208));

            // From here on, style is the item template sub-style; a null result skips the item
            // setup.
            style = style.AddElementStyle("ItemTemplate");
            if (style != null)
            {
                UIElementAppearance app = style.UIBaseAppearance;
                back = Color.FromArgb(144, 144, 144);
                style.m_textAlignment = Renvaren.Drawing.Alignment.TopCenter;

                UIAppearance.GetBrush(ref app.Pressed).SetBrush(new GradientColor( back , Renvaren.Drawing.FillDirection.Vertical), Color.Transparent, 0, false);
                UIAppearance.SetText(ref app.Pressed, style.DefaultFonts.SelectedToolbar, Color.White);

                 UIAppearance.SetForeColor(ref app.Disabled, colors.DisabledText);
            }
        }

        #endregion
        #region Panoramatic gesture

        /// <summary>
        /// Maps the scroll range from 0 to -(itemsSize - barSize) proportionally onto the run of
        /// items. Bar and item extents are cached in Reset, which runs on creation, on each press
        /// and after each layout update.
        /// </summary>
        class PanoramaGesture
        {
            private UIToolBar m_control;
            int m_barSize;
            int m_itemsSize;
            /// <summary>
            /// Scroll position at the last item press, used as the baseline for drag movement.
            /// </summary>
            int m_mouseDownScrollPos;
            public PanoramaGesture(UIToolBar bar)
            {
                this.m_control = bar;
                Reset(); 

            }
            public void Reset()
            {
                int count = m_control.Items.Count;
                // Bar extent along the orientation; the item extent is where the last item ends.
                m_barSize = m_control.Orientation == Orientation.Horizontal ? m_control.ContentSize.Width : m_control.ContentSize.Height;
                if (count > 0)
                {
                    UIBarItem item = m_control.Items[count - 1];
                    m_itemsSize = item.m_position + item.m_size;
                }
                else
                    m_itemsSize = 0;
            }
            public int IndexToScrollPos(int index) {
                // The first item, or items that fit the bar, map to 0, and the last item maps to
                // full scroll. Other items map by their center: with items 1000 long, a bar of 400
                // and an item at 480 of size 40, the center 500 gives -(500*600/1000) = -300.
                if (index < 1 || m_itemsSize < this.m_barSize)
                    return 0;
                if (index >= m_control.Items.Count - 1)
                    return -(m_itemsSize - m_barSize);

                UIBarItem item = m_control.Items[index];
                int pos = item.m_position + item.m_size / 2;
                pos = -(int)( (pos * (m_itemsSize - m_barSize)) / (double)m_itemsSize);
                return pos;
            }
            public int ScrollPosToIndex(int pos)
            {
                int count = m_control.Items.Count;
                if (count <= 0)
                    return -1;
                // Reverses the proportional mapping and returns the first item whose Right is past
                // the result. Example: pos -300 with itemsSize 1000 and maxPos 600 gives 500. When
                // the items fit the bar, the position is compared unscaled.
                int maxPos = m_itemsSize - m_barSize;
                if (maxPos > 0)
                {
                    if (pos >= maxPos)
                        return count - 1;
                    pos = (int)((pos * m_itemsSize) / (double)-maxPos);
                }
                for (int i = 0; i < count; i++ )
                {
                    int end = m_control.Items[i].Right;
                    if (pos < end)
                        return i;
                }
                // A position past every item picks the last one.
                return count - 1;
            }
            #region Gesture handling
            public void OnMouseDown(UIMouseEventArgs e)
            {
                // Item extents may have changed since the last press, so they are re-read before
                // dragging.
                Reset();
            }
            public void OnMouseMove(UIMouseEventArgs e)
            {
                int count = m_control.Items.Count;
                int totX = m_control.Orientation == Orientation.Horizontal ? e.Location.X - e.MouseDownLocation.X : e.Location.Y - e.MouseDownLocation.Y;
                // Panorama scrolls the whole strip through m_scrollPos, so the first visible item
                // stays at 0.
                m_control.m_firstVisible = 0;
                if (count > 0 && totX != 0)
                {
                    int org = m_control.m_scrollPos;
                    // The new position is measured from the scroll position at press time and
                    // clamped to the panorama range.
                    int newPos = m_mouseDownScrollPos - totX;
                    if (newPos > 0) newPos = 0;
                    else
                    {
                        int minPos = -(m_itemsSize - m_barSize);
                        if (newPos < minPos)
                            newPos = minPos;
                    }
                    if (newPos != org) {
                        m_control.m_scrollPos = newPos;
                        // The item under the new position becomes focused and, if enabled,
                        // selected. Select may move the scroll position to that item, so the drag
                        // position is written back afterwards to keep the bar under the pointer.
                        m_control.m_focusedButton = ScrollPosToIndex(newPos);
                        m_control.m_activeItem = m_control.m_focusedButton >= 0 ? m_control.Items[m_control.m_focusedButton] : null;
                        if (m_control.m_activeItem != null && m_control.m_activeItem.Enabled)
                            m_control.Select(m_control.m_focusedButton, 0);
                        m_control.m_scrollPos = newPos;
                        m_control.Invalidate();
                    }
                }
            }
            /// <summary>
            /// Releasing the mouse does nothing here; snapping to an item happens in OnItemChecked
            /// on MouseUp.
            /// </summary>
            public void OnMouseUp(UIMouseEventArgs e)
            {
            }
            public void OnItemChecked(int itemIndex, CheckAction action)
            {
                // The press selects the item first, so the drag baseline is the scroll position
                // after any jump Select made.
                if (action == CheckAction.MouseDown)
                {
                    m_control.Select(itemIndex, 0);
                    m_mouseDownScrollPos = m_control.m_scrollPos;
                }
                else if (action == CheckAction.MouseUp)
                {
                    // On release the bar snaps to the checked item's mapped position, repainting
                    // only if it moved.
                    int oldPos = m_control.m_scrollPos;
                    m_control.m_scrollPos = IndexToScrollPos(itemIndex);
                    if (m_control.m_scrollPos != oldPos)
                        m_control.Invalidate();
                }
            }

            #endregion
        }

        #endregion
    }
}
