using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Globalization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Binds object properties to element properties and provides change notifications.
	/// </summary>
	public class ElementBinding : IUISerializable
	{
		Renvaren.UIElements.Binding.BindToObject m_bindToObject;

		System.Windows.Forms.ControlUpdateMode m_controlUpdateMode;
		bool bound = false;
		bool inSetPropValue = false;
		bool modified;

		internal bool inPushOrPull;
		bool inOnBindingComplete;

		bool m_formattingEnabled;

		CultureInfo m_cultureInfo;

		//support for ony-way e.g. tristate checkbox (bool?)
		bool dsNullValueSet;
		object m_nullValue;

		IElementBindingValueConverter m_converter;
		object m_converterParameter;

		/// <summary>
		/// Handler used to obtain a custom property descriptor by name.
		/// </summary>
		public ElementBinding.GetCustomPropertyDescriptorHandler GetCustomPropertyDescriptor;

		/// <summary>
		/// Occurs when the current or next <see cref="ElementBinding"/> object is complete.
		/// </summary>
		/// <example>
		/// <para>The following example checks the <see cref="BindingCompleteState"/> property of the event arguments 
		/// to verify that the <see cref="FormattingEnabled"/> property is set to true and that the binding exception
		/// or formatting error exists.</para>
		/// <code>
		///void Binding_BindingComplete(object sender, ElementBindingCompleteEventArgs e) {
		///   if (e.BindingCompleteState == System.Windows.Forms.BindingCompleteState.Exception ||
		///       e.BindingCompleteState == System.Windows.Forms.BindingCompleteState.DataError ) {
		///      HandleError(e.Exception, e.BindingCompleteContext == 
		///              System.Windows.Forms.BindingCompleteContext.ControlUpdate);
		///      e.Cancel = true;
		///   }
		///}
		/// </code>
		/// </example>
		public event ElementBindingCompleteEventHandler BindingComplete
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				onBindingCompleteDelegate += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				onBindingCompleteDelegate -= value;
			}
		}

		/// <summary>
		/// Raises the <see cref="BindingComplete"/> event.
		/// </summary>
		/// <param name="e">An <see cref="ElementBindingCompleteEventArgs"/> that contains the event data.</param>
		protected virtual void OnBindingComplete(ElementBindingCompleteEventArgs e)
		{
			// A handler that triggers another push or pull would raise BindingComplete again from
			// inside itself; nested notifications are dropped.
			if (!inOnBindingComplete)
			{
				try
				{
					inOnBindingComplete = true;
					if (onBindingCompleteDelegate != null)
						onBindingCompleteDelegate(this, e);
				}
				catch (Exception ex)
				{
					// These exception types are rethrown because continuing after them is unsafe.
					// Any other exception from a handler is swallowed and turned into a cancel, so
					// one faulty subscriber cannot break the binding.
					if (ex is NullReferenceException || ex is StackOverflowException ||
						ex is OutOfMemoryException || ex is ThreadAbortException)
					{
						throw;
					}

					e.Cancel = true;
				}
				catch
				{
					e.Cancel = true;
				}
				finally
				{
					inOnBindingComplete = false;
				}
			}
		}

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, null, null, null)
        {
        } // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="converter">Changes property value as it is being transferred to the data source.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, null)
        {
		} // ElementBinding

		/// <summary>
		/// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
		/// </summary>
		/// <param name="propertyName">UI property that will be updated.</param>
		/// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="converter">Changes property value as it is being transferred to the data source.</param>
        /// <param name="cultureInfo">The principal <see cref="CultureInfo"/> of the application.</param>
		/// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter, CultureInfo cultureInfo)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, cultureInfo)
		{
		} // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="converter">Changes property value as it is being transferred to the data source.</param>
        /// <param name="converterParameter">A parameter to use in the converter.</param>
        /// <param name="cultureInfo">The principal <see cref="CultureInfo"/> of the application.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter, object converterParameter, CultureInfo cultureInfo)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, converterParameter, cultureInfo)
        {
        } // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="formattingEnabled">Specifies whether the binding updates and formats data when synchronizing the value of the UI property and the value of the data source property.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, bool formattingEnabled)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, formattingEnabled, string.Empty, null, null, null)
        {
        } // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="dataSourceUpdateMode">Specifies when to update the data source when the value of the Element property is updated.</param>
        /// <param name="formattingEnabled">Specifies whether the binding updates and formats data when synchronizing the value of the UI property and the value of the data source property.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>

        public ElementBinding(string propertyName, string dataMember, System.Windows.Forms.DataSourceUpdateMode dataSourceUpdateMode, bool formattingEnabled)
            : this(propertyName, dataMember, dataSourceUpdateMode, null, formattingEnabled, string.Empty, null, null, null)
        {
        } // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="dataSourceUpdateMode">Specifies when to update the data source when the value of the Element property is updated.</param>
        /// <param name="nullValue">The value to display for the element property when its current value is <see cref="System.DBNull"/> or <code>null</code>.</param>
        /// <param name="formattingEnabled">Specifies whether the binding updates and formats data when synchronizing the value of the UI property and the value of the data source property.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, System.Windows.Forms.DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled)
            : this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, string.Empty, null, null, null)
        {
        } // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="dataSourceUpdateMode">Specifies when to update the data source when the value of the UI property is updated.</param>
        /// <param name="nullValue">The value to display for the UI property when its current value is <see cref="System.DBNull"/> or <code>null</code>.</param>
        /// <param name="formattingEnabled">Specifies whether the binding updates and formats data when synchronizing the value of the UI property and the value of the data source property.</param>
        /// <param name="formatString">Specifies the formatting applied to the display. If the <paramref name="formattingEnabled"/> parameter is false, this parameter has no effect.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, System.Windows.Forms.DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString)
            : this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, formatString, null, null, null)
        {
        } // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="dataSourceUpdateMode">Specifies when to update the data source when the value of the UI property is updated.</param>
        /// <param name="nullValue">The value to display for the UI property when its current value is <see cref="System.DBNull"/> or <code>null</code>.</param>
        /// <param name="formattingEnabled">Specifies whether the binding updates and formats data when synchronizing the value of the UI property and the value of the data source property.</param>
        /// <param name="formatString">Specifies the formatting applied to the display. If the <paramref name="formattingEnabled"/> parameter is false, this parameter has no effect.</param>
        /// <param name="cultureInfo">The principal <see cref="CultureInfo"/> of the application.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, System.Windows.Forms.DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString, CultureInfo cultureInfo)
            : this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, formatString, null, null, cultureInfo)
        {
        } // ElementBinding

        /// <summary>
        /// Constructs a new instance of <see cref="ElementBinding"/> with updated UI property.
        /// </summary>
        /// <param name="propertyName">UI property that will be updated.</param>
        /// <param name="dataMember">Name of the data source property to bind the UI property to.</param>
        /// <param name="dataSourceUpdateMode">Specifies when to update the data source when the value of the UI property is updated.</param>
        /// <param name="nullValue">The value to display for the UI property when its current value is <see cref="System.DBNull"/> or <code>null</code>.</param>
        /// <param name="formattingEnabled">Specifies whether the binding updates and formats data when synchronizing the value of the UI property and the value of the data source property.</param>
        /// <param name="formatString">Specifies the formatting applied to the display. If the <paramref name="formattingEnabled"/> parameter is false, this parameter has no effect.</param>
        /// <param name="converter">Changes property value as it is being transferred to the data source.</param>
        /// <param name="converterParameter">A parameter to use in the converter.</param>
        /// <param name="cultureInfo">The principal <see cref="CultureInfo"/> of the application.</param>
        /// <exception cref="ArgumentException">The supplied data source property name is not valid.</exception>
        public ElementBinding(string propertyName, string dataMember, System.Windows.Forms.DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString, IElementBindingValueConverter converter, object converterParameter, CultureInfo cultureInfo)
        {
            this.m_propertyName = propertyName;
            this.m_dataMember = dataMember;
            m_bindToObject = new Renvaren.UIElements.Binding.BindToObject(this, dataMember);
            m_formatString = formatString;
            m_formattingEnabled = formattingEnabled;
            m_cultureInfo = cultureInfo;
            m_nullValue = nullValue;
            m_dataSourceUpdateMode = dataSourceUpdateMode;
            this.m_converter = converter;
            this.m_converterParameter = converterParameter;
            CheckBinding();
        } // ElementBinding

        /// <summary>
        /// ReadXml must run before BindToObject is created, since the data member comes from the
        /// XML.
        /// </summary>
        internal ElementBinding(UIReader reader)
		{
			ReadXml(reader);

			m_bindToObject = new Renvaren.UIElements.Binding.BindToObject(this, m_dataMember);

			CheckBinding();

        } // ElementBinding

        #region properties
        /// <summary>
        /// Gets the property of a data source element to bind to.
        /// </summary>
        /// <value>Name of the data source property to bind the UI property to.</value>
        public string DataMember
        {
            get { return m_dataMember; }
        } // DataMember

        /// <summary>
        /// Gets the element property that is bound to the data source.
        /// </summary>
        /// <value>UI property that is bound to the data source property.</value>
        public string PropertyName
        {
            get { return m_propertyName; }
        } // PropertyName

        /// <summary>
        /// Gets the intended <see cref="IBindableElement"/> of the binding.
        /// </summary>
        /// <value>The intended <see cref="IBindableElement"/> of the binding.</value>
        public IBindableElement BindableElement
        {
            get { return m_element; }
        } // BindableElement

        System.Windows.Forms.DataSourceUpdateMode m_dataSourceUpdateMode = DefaultDataSourceUpdateMode;

		/// <summary>
		/// Gets or sets when the data source is updated with changes to the UI property.
		/// </summary>
        /// <value>One of the DataSourceUpdateMode values.</value>
        public System.Windows.Forms.DataSourceUpdateMode DataSourceUpdateMode
        {
            get { return m_dataSourceUpdateMode; }
            set
            {
                if (m_dataSourceUpdateMode != value)
                {
                    m_dataSourceUpdateMode = value;
                }
            }
        } // DataSourceUpdateMode

        /// <summary>
        /// Gets or sets when the UI property is updated with the value of the data source property.
        /// </summary>
        /// <value>One of the ControlUpdateMode values.</value>
        public System.Windows.Forms.ControlUpdateMode ControlUpdateMode
        {
            get { return m_controlUpdateMode; }
            set
            {
                if (m_controlUpdateMode != value)
                {
                    m_controlUpdateMode = value;
                    if (IsBinding)
                    {
                        PushData();
                    }
                }
            }
        } // ControlUpdateMode

        /// <summary>
        /// Gets or sets a value indicating whether type conversion and formatting is applied to the UI property data.
        /// </summary>
        /// <value>Specifies whether the binding updates and formats data when synchronizing the value of the element property and the value of the data source property. </value>
        public bool FormattingEnabled
        {
            get { return m_formattingEnabled; }
            set
            {
                if (m_formattingEnabled != value)
                {
                    m_formattingEnabled = value;
                    if (IsBinding)
                    {
                        PushData();
                    }
                }
            }
        } // FormattingEnabled

        /// <summary>
        /// Gets or sets the format-specification when displaying values from a data source property in a formatted UI property.
        /// </summary>
        /// <value>Identifies the format pattern. The default is String.Empty.</value>
        public string FormatString
        {
            get { return m_formatString; }
            set
            {
                // Null is normalised to an empty string so the comparison below and serialisation
                // never see null.
                if (value == null)
                    value = string.Empty;
                if (!value.Equals(m_formatString))
                {
                    m_formatString = value;
                    if (IsBinding)
                    {
                        PushData();
                    }
                }
            }
        } // FormatString
        string m_formatString = string.Empty;

        /// <summary>
        /// Gets or sets the value stored in the data source when the UI property value is null or empty.
        /// </summary>
        /// <value>The value that represents null in the data source.</value>
        public object DataSourceNullValue
        {
            // Changing this re-syncs only when the current source value matched the old or new
            // null marker: first the element value is written with the new marker, then the source
            // is read back into the element.
            get { return dsNullValue; }
            set
            {
                if (!object.Equals(dsNullValue, value))
                {
                    object oldValue = dsNullValue;
                    dsNullValue = value;
                    dsNullValueSet = true;
                    if (IsBinding)
                    {
                        object bv = BindToObject.GetValue();
                        if (Renvaren.UIElements.Binding.Formatter.IsNullData(bv, oldValue))
                            WriteValue();
                        if (Renvaren.UIElements.Binding.Formatter.IsNullData(bv, value))
                            ReadValue();
                    }
                }
            }
        } // DataSourceNullValue
        object dsNullValue = Renvaren.UIElements.Binding.Formatter.GetDefaultDataSourceNullValue(null);

		/// <summary>
		/// <para>Gets or sets the value set to the UI property when the data source value is null or equal to <see cref="DataSourceNullValue"/>.</para>
		/// <para>The value of the NullValue property can be any object. The default is null.</para>
		/// </summary>
		/// <value>The value to set the bound property for.</value>
		/// <seealso cref="DataSourceNullValue"/>
		public object NullValue
        {
            get { return m_nullValue; }
            set
            {
                if (!object.Equals(m_nullValue, value))
                {
                    m_nullValue = value;
                    // A new NullValue is pushed only when the source currently holds null data,
                    // since only then is it visible.
                    if (IsBinding && Renvaren.UIElements.Binding.Formatter.IsNullData(BindToObject.GetValue(), dsNullValue))
                        PushData();
                }
            }
        } // NullValue

        /// <summary>
        /// Gets a value indicating whether the element property is successfully bound to the data source member.
        /// </summary>
        /// <value>True, if the element property is bound property; otherwise false.</value>
        public bool IsBinding
        {
            get { return bound; }
        } // IsBinding

        /// <summary>
        /// Gets or sets the CultureInfo used when formatting and parsing.
        /// </summary>
        public CultureInfo CultureInfo
        {
            get { return m_cultureInfo; }
            set
            {
                if (this.m_cultureInfo != value)
                {
                    this.m_cultureInfo = value;
                    if (IsBinding)
                    {
                        PushData();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets an <see cref="IElementBindingValueConverter"/> used to convert a property value during data transition.
        /// </summary>
        public IElementBindingValueConverter Converter
        {
            get { return this.m_converter; }
            set
            {
                if (m_converter != value)
                {
                    m_converter = value;
                    if (IsBinding)
                    {
                        PushData();
                    }
                }
            }
        } // Converter

        /// <summary>
        /// Gets or sets a parameter used in the ValueConverter.
        /// </summary>
        public object ConverterParameter
        {
            get { return m_converterParameter; }
            set
            {
                if (m_converterParameter != value)
                {
                    m_converterParameter = value;
                    if (IsBinding)
                    {
                        PushData();
                    }
                }
            }
        } // ConverterParameter

        #endregion properties

        #region low-level methods

        /// <summary>
        /// Updates the data source with the current value of the UI property.
        /// </summary>
        /// <remarks>
        /// <para>This method forces the data-bound object to update the data source 
        /// with the value of the UI property, regardless of the <see cref="DataSourceUpdateMode"/> value.</para>
        /// <para>Errors are not thrown when <see cref="FormattingEnabled"/> is true. To detect them, implement a handler for 
        /// the <see cref="BindingComplete"/> event of the <see cref="ElementBinding"/> object and check the 
        /// <see cref="ElementBindingCompleteEventArgs.BindingCompleteContext"/> property.</para>
        /// </remarks>
        public void WriteValue() { PullData(true, true); }

        /// <summary>
        /// Copies the current value of the data source property to the UI property.
        /// </summary>
        /// <remarks>
        /// <para>This method forces the data-bound object to update the UI with the value of the data source property, 
        /// regardless of the <see cref="ControlUpdateMode"/> property.</para>
        /// </remarks>
        public void ReadValue() { PushData(true); }

        /// <summary>
        /// Binds to the specified data source.
        /// </summary>
        /// <param name="dataSource">The data source object.</param>
        public void BindTo(object dataSource)
        {
            if (m_element != null)
            {
                BindToObject.DataSource = dataSource;

                // The binding manager is only requested once the element has a BindingContext and
                // the source is initialised; otherwise the list manager is cleared and the binding
                // stays inactive.
                if (dataSource != null && m_element.BindingContext != null
                    && IsDataSourceInitialized)
                {
                    System.Windows.Forms.BindingManagerBase bm = m_element.BindingContext[BindToObject.DataSource, BindToObject.BindingMemberInfo.BindingPath];
                    SetListManager(bm);
                }
                else
                {
                    this.SetListManager(null);
                }
            }
        }

		bool dataSourceInitialized;

		bool waitingOnDataSource;

		/// <summary>
		/// Binding is deferred while a source implementing ISupportInitializeNotification is still
		/// initialising. The handler is attached once, and the outcome is cached once the source is
		/// ready.
		/// </summary>
		bool IsDataSourceInitialized
		{
			get
			{
			    if (dataSourceInitialized)
                    return true;

			    var isDs = BindToObject != null ? BindToObject.DataSource as ISupportInitializeNotification : null;
			    if (isDs == null || isDs.IsInitialized)
			    {
			        dataSourceInitialized = true;
			        return true;
			    }
			    if (!waitingOnDataSource)
			    {
			        isDs.Initialized += DataSource_Initialized;
			        waitingOnDataSource = true;
			    }
			    return false;
			}
		}

		void DataSource_Initialized(object sender, EventArgs e)
		{
		    var isDs = BindToObject != null ? BindToObject.DataSource as ISupportInitializeNotification : null;
		    if (isDs != null)
                isDs.Initialized -= DataSource_Initialized;
		    waitingOnDataSource = false;
		    dataSourceInitialized = true;
		    // Rebinds with the now-initialised source, because the earlier BindTo skipped creating
		    // the binding manager.
		    BindTo(isDs);
		}

		#endregion low-level methods

		#region internally used methods

		internal Renvaren.UIElements.Binding.BindToObject BindToObject { get { return m_bindToObject; } }

        internal bool IsBindable
        {
            get
            {
                return m_element != null && m_propertyName.Length > 0 &&
                    BindToObject.DataSource != null && BindingManagerBase != null;
            }
        }

        internal System.Windows.Forms.BindingManagerBase BindingManagerBase { get { return m_bindingManagerBase; } }
		internal void SetBindableElement(IBindableElement element)
		{
			if (m_element != element)
			{
				// The previous element is kept so that a failed CheckBinding, such as an unknown
				// property or a read-only target, rolls back to the old element and its event
				// hooks before rethrowing.
				IBindableElement prevElement = m_element;
				// Handlers are removed from the old element before the field changes, because
				// BindTarget uses m_element to find where to unhook.
				BindTarget(false);
				m_element = element;
				BindTarget(true);
				try
				{
					CheckBinding();
				} 
				catch
				{
					BindTarget(false);
					m_element = prevElement;
					BindTarget(true);
					throw;
				}
			}
		}

        /// <summary>
        /// Resolves the dotted property path on the element, finds an optional "&lt;name&gt;IsNull"
        /// bool companion and the Validating event, then recomputes whether the binding is live. It
        /// throws ArgumentException when a path segment is missing or the target is read-only while
        /// updates are enabled.
        /// </summary>
        void CheckBinding()
        {
            BindToObject.CheckBinding();

            // With no element, property name or data source, all cached descriptors are cleared so
            // no stale hooks are used; the method then returns without error.
            if (m_element == null || m_propertyName.Length == 0 || BindToObject.DataSource == null)
            {
                UpdateIsBinding();
                propInfo = null;
                validateInfo = null;
                propObject = null;
                propIsNullInfo = null;
                return;
            }

            m_element.DataBindings.CheckDuplicates(this);

            int iPos = 0;
            object target = m_element;
            string[] propName = m_propertyName.Split('.');
            PropertyDescriptorCollection propCol = null;
            PropertyDescriptor foundProperty = null;
            string nullPropName = m_propertyName + "IsNull";
            // Each segment except the last is dereferenced. For example "Font.Size" reads Font
            // from the element, then looks up Size on the Font object, and the null companion
            // looked up is "SizeIsNull".
            while (iPos < propName.Length)
            {
                propCol = TypeDescriptor.GetProperties(target);
                foundProperty = propCol.Find(propName[iPos], true);
                if (foundProperty == null)
                    throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", m_propertyName));
                if (iPos < (propName.Length - 1))
                    target = foundProperty.GetValue(target);
                nullPropName = propName[iPos] + "IsNull";
                iPos++;
            }

            if (propCol == null)
                throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", m_propertyName));

            PropertyDescriptor foundNullProperty = propCol.Find(nullPropName, true);
            if (foundProperty == null)
                throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", m_propertyName));
            if (foundProperty.IsReadOnly && ControlUpdateMode != System.Windows.Forms.ControlUpdateMode.Never)
                throw new ArgumentException(string.Format("Cannot bind to property '{0}' because it is read-only.", m_propertyName));

            propInfo = foundProperty;
            propObject = target;
            // The IsNull companion is used only if it is a writable bool; otherwise null values go
            // through NullValue instead.
            if (foundNullProperty != null && foundNullProperty.PropertyType == typeof(bool) && !foundNullProperty.IsReadOnly)
                propIsNullInfo = foundNullProperty;
            else
                propIsNullInfo = null;

            EventDescriptorCollection edc = TypeDescriptor.GetEvents(m_element);
            validateInfo = edc.Find("Validating", true);

            UpdateIsBinding();
        }

        internal void UpdateIsBinding()
		{
			// A suspended binding manager counts as not bound, so edits made while suspended are
			// not pushed or pulled.
			bool doBind = IsBindable && !BindingManagerBase.IsBindingSuspended;
			if (bound != doBind)
			{
				bound = doBind;
				BindTarget(doBind);
				// Becoming bound pushes the source value at once unless ControlUpdateMode is
				// Never, so the element reflects the current item immediately.
				if (bound)
				{
					if (ControlUpdateMode == System.Windows.Forms.ControlUpdateMode.Never)
						return;
					PushData();
				}
			}
		}

		void BindTarget(bool bind)
		{
			if (bind)
			{
				// Handlers are attached only when IsBinding is true; callers set bound before
				// calling, which keeps attach and detach balanced.
				if (IsBinding)
				{
					if (propInfo != null)
					{
						if (m_element != null && propObject != null)
						{
							EventHandler onTargetPropChanged = new EventHandler(Target_PropertyChanged);
							propInfo.AddValueChanged(propObject, onTargetPropChanged);
						}
					}

					if (validateInfo != null)
					{
						CancelEventHandler onTargetValidate = new CancelEventHandler(Target_Validate);
						validateInfo.AddEventHandler(m_element, onTargetValidate);
					}
				}
			}
			else
			{
				if (propInfo != null)
				{
					if (m_element != null && propObject != null)
					{
						// A new delegate over the same target and method compares equal to the one
						// added, so removal works without keeping the original instance.
						EventHandler onTargetPropChanged = new EventHandler(Target_PropertyChanged);

						propInfo.RemoveValueChanged(propObject, onTargetPropChanged);
					}
				}
				if (validateInfo != null)
				{
					CancelEventHandler onTargetValidate = new CancelEventHandler(Target_Validate);
					validateInfo.RemoveEventHandler(m_element, onTargetValidate);

				}
			}
		}

		internal bool PullData(bool reformat)
		{
			return PullData(reformat, false);
		}

		internal bool PullData(bool reformat, bool force)
		{
			// With ControlUpdateMode Never the element is never written back, so reformatting
			// after a pull is suppressed.
			if (ControlUpdateMode == System.Windows.Forms.ControlUpdateMode.Never) //client does not send anything
				reformat = false;

            bool failedToParse = false;
			object value = null;
			Exception bindingException = null;

			if (IsBinding)
			{
				if (!force)
				{
					// Without force, a property that raises change events is pulled only when the
					// user has actually changed it, and never when DataSourceUpdateMode is Never.
					if (propInfo.SupportsChangeEvents && !modified)
						return false;
					if (DataSourceUpdateMode == System.Windows.Forms.DataSourceUpdateMode.Never)
						return false;
				}

				// Guards against re-entry: writing the formatted value back to the element raises
				// its change event, which would call PullData again. The guard applies only with
				// formatting on; with it off the nested call proceeds.
				if (inPushOrPull && FormattingEnabled)
					return false; //recursive call

				inPushOrPull = true;

				object controlValue = GetPropValue();

				try
				{
					value = ParseObject(controlValue);
				}
				catch (Exception valException)
				{
					bindingException = valException;
				}

				try
				{
					// A parse exception, or a null result for a non-nullable target with
					// formatting off, counts as a failed parse. The current data source value is
					// then kept and written back to the element instead of the bad input.
					if (bindingException != null
						|| (!FormattingEnabled && value == null && !Renvaren.UIElements.Binding.Formatter.IsNullable(BindToObject.BindToType)))
					{
						failedToParse = true;
						value = m_bindToObject.GetValue();
					}

					if (reformat)
					{
						// With formatting on, a failed parse leaves the user's text in the element
						// so it can be corrected; with formatting off the previous source value is
						// redisplayed.
						if (!FormattingEnabled || !failedToParse)
						{
							object formattedValue = FormatObject(value);

							// The element is only rewritten when the formatted text differs from
							// what it already shows; this avoids a change event and moving the
							// caret. A forced write or formatting off always rewrites.
							if (force || !FormattingEnabled || !object.Equals(formattedValue, controlValue))
								SetPropValue(formattedValue);
						}
					}

					if (!failedToParse)
						m_bindToObject.SetValue(value);
				}
				catch (Exception exception)
				{
					bindingException = exception;
					if (!FormattingEnabled)
						throw;
				}
				finally
				{
					inPushOrPull = false;
				}
				if (FormattingEnabled)
				{
					ElementBindingCompleteEventArgs e = CreateBindingCompleteEventArgs(System.Windows.Forms.BindingCompleteContext.DataSourceUpdate, bindingException);
					OnBindingComplete(e);
					// modified is cleared only on a clean, uncancelled result, so a failed or
					// vetoed write is retried on the next change or validation.
					if (e.BindingCompleteState == System.Windows.Forms.BindingCompleteState.Success && !e.Cancel)
						modified = false;
					// The return value is the cancel flag; Target_Validate uses it to keep focus
					// in the element while the value is invalid.
					return e.Cancel;
				}
				else
				{
					modified = false;
				}
			}
			return false;
		}

		internal bool PushData()
		{
			return PushData(false);
		}

		internal bool PushData(bool force)
		{
			object value = null;
			Exception bindingException = null;

			// Forced reads bypass ControlUpdateMode Never; this is how ReadValue works.
			if (force || ControlUpdateMode != System.Windows.Forms.ControlUpdateMode.Never)
			{
				if (inPushOrPull && FormattingEnabled)
					return false; //recursive call

				inPushOrPull = true;
				// The flag is cleared in finally so an exception from the data source or element
				// cannot leave the binding locked against later pushes; with formatting off the
				// exception is rethrown to the caller.
				try
				{
					if (IsBinding)
					{
						value = BindToObject.GetValue();
						object formattedValue = FormatObject(value);
						SetPropValue(formattedValue);
						modified = false;
					}
					else
					{
						// When not bound the element is cleared; a null value is shown as
						// NullValue or through the IsNull companion.
						SetPropValue(null);
					}
				}
				catch (Exception ex)
				{
					bindingException = ex;
					if (!FormattingEnabled)
						throw;
				}
				finally
				{
					inPushOrPull = false;
				}
				if (FormattingEnabled)
				{
					ElementBindingCompleteEventArgs e = CreateBindingCompleteEventArgs(System.Windows.Forms.BindingCompleteContext.ControlUpdate, bindingException);
					OnBindingComplete(e);
					return e.Cancel;
				}
			}
			return false;
		}

		PropertyDescriptor propInfo; //prop info of Target
		PropertyDescriptor propIsNullInfo;
		object propObject; //target Element
		EventDescriptor validateInfo; //validateInfo of Target

		object GetPropValue()
		{
			// A true IsNull companion takes precedence over the property's own value; both it and
			// a plain null map to DataSourceNullValue.
			bool isNull = false;
			if (propIsNullInfo != null)
				isNull = (bool)propIsNullInfo.GetValue(propObject);
			if (isNull)
				return DataSourceNullValue;

			object value = propInfo.GetValue(propObject);
			if (value == null)
				value = DataSourceNullValue;
			return value;
		}

		void SetPropValue(object value)
		{
			// Set for the duration of the write so that Target_PropertyChanged ignores the change
			// event it causes.
			inSetPropValue = true;

			try
			{
				// Values equal to the data source null value are shown as NullValue, or by setting
				// the IsNull companion when one exists.
				if (value == null || Renvaren.UIElements.Binding.Formatter.IsNullData(value, DataSourceNullValue))
				{
					if (propIsNullInfo != null)
						propIsNullInfo.SetValue(propObject, true);
					else
						propInfo.SetValue(propObject, NullValue);
				}
				else
				{
					propInfo.SetValue(propObject, value);
				}
			}
			finally
			{
				inSetPropValue = false;
			}
		}

		/// <summary>
		/// Until DataSourceNullValue is set explicitly, the null to store depends on the target
		/// type; after that the chosen value is used for every type.
		/// </summary>
		object GetDataSourceNullValue(System.Type type)
		{
			if (!dsNullValueSet)
				return Renvaren.UIElements.Binding.Formatter.GetDefaultDataSourceNullValue(type);
			return dsNullValue;
		}

        ElementBindingCompleteEventArgs CreateBindingCompleteEventArgs(System.Windows.Forms.BindingCompleteContext context, Exception ex)
		{
			bool cancel = false;
			string errorText = string.Empty;
			System.Windows.Forms.BindingCompleteState state = System.Windows.Forms.BindingCompleteState.Success;

			// An exception always gives state Exception and cancel true; otherwise a non-empty
			// DataErrorText from the bound object gives DataError without cancelling.
			if (ex != null)
			{
				errorText = ex.Message;
				state = System.Windows.Forms.BindingCompleteState.Exception;
				cancel = true;
			}
			else
			{
				errorText = BindToObject.DataErrorText;
				if (!string.IsNullOrEmpty(errorText))
					state = System.Windows.Forms.BindingCompleteState.DataError;
			}
			return new ElementBindingCompleteEventArgs(this, state, context, errorText, ex, cancel);
		}

		public event System.Windows.Forms.ConvertEventHandler Parse
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { onParse += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { onParse -= value; }
		}

		/// <summary>
		/// Raises the <see cref="Parse"/> event.
		/// </summary>
		/// <param name="cevent">A <see cref="System.Windows.Forms.ConvertEventArgs"/> that contains the event data.</param>
		protected virtual void OnParse(System.Windows.Forms.ConvertEventArgs cevent)
		{
			// A converter replaces the Parse event entirely; subscribers to Parse are not called
			// while a converter is set.
			if (m_converter == null)
			{
				if (onParse != null)
					onParse(this, cevent);
			}
			else
			{
                // A null culture falls back to the thread's current culture.
                CultureInfo info = (m_cultureInfo == null) ? System.Globalization.CultureInfo.CurrentCulture : m_cultureInfo;
				cevent.Value = m_converter.Parse(cevent.Value, cevent.DesiredType, this.m_converterParameter, info);
			}

			// With formatting off, a value still not of the target type is converted with
			// Convert.ChangeType after unwrapping Nullable, e.g. "42" to int for an int? target.
			// Formatting on leaves conversion to the formatter.
			if (cevent.DesiredType != null && cevent.Value != null && !m_formattingEnabled //converion already done by Parse(...)
                && cevent.DesiredType.IsInstanceOfType(cevent.Value) == false
				&& !(cevent.Value is System.DBNull)
				&& cevent.Value is System.IConvertible)
			{
				System.Type type = Renvaren.UIElements.Binding.Formatter.NullableUnwrap(cevent.DesiredType);
				if (!type.IsInstanceOfType(cevent.Value))
				{
					// An empty string for a nullable target is left unconverted, because
					// ChangeType would throw on it; ParseObject then turns it into null.
					if (cevent.Value is string && string.IsNullOrEmpty((string)cevent.Value) && Renvaren.UIElements.Binding.Formatter.IsNullable(cevent.DesiredType))
					    return; //values will be set in ParseObject
					cevent.Value = Convert.ChangeType(cevent.Value, type, (m_cultureInfo == null) ? System.Globalization.CultureInfo.CurrentCulture : m_cultureInfo);
				}
			}
		} // OnParse

		public event System.Windows.Forms.ConvertEventHandler Format
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { onFormat += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { onFormat -= value; }
		}

		/// <summary>
		/// Raises the <see cref="Format"/> event.
		/// </summary>
		/// <param name="cevent">A <see cref="System.Windows.Forms.ConvertEventArgs"/> that contains the event data.</param>
		protected virtual void OnFormat(System.Windows.Forms.ConvertEventArgs cevent)
		{
			// A converter takes precedence over Format subscribers in the same way as in OnParse.
			if (m_converter != null)
			{
				System.Globalization.CultureInfo culture = (m_cultureInfo == null) ? System.Globalization.CultureInfo.CurrentCulture : m_cultureInfo;
				cevent.Value = m_converter.Format(cevent.Value, cevent.DesiredType, m_converterParameter, culture);
			}
			else if (onFormat != null)
			{
				onFormat(this, cevent);
			}

			if (!m_formattingEnabled && !(cevent.Value is System.DBNull) && cevent.DesiredType != null
				    && cevent.DesiredType.IsInstanceOfType(cevent.Value) == false && cevent.Value is System.IConvertible)
            {

				if (cevent.DesiredType.IsInstanceOfType(cevent.Value) == false)
					cevent.Value = Convert.ChangeType(cevent.Value, cevent.DesiredType, (m_cultureInfo == null) ? System.Globalization.CultureInfo.CurrentCulture : m_cultureInfo);
			}
		} // OnFormat

		object ParseObject(object value)
		{
			System.Type type = BindToObject.BindToType; //element field

			if (FormattingEnabled)
			{
				System.Windows.Forms.ConvertEventArgs e = new System.Windows.Forms.ConvertEventArgs(value, type);
				OnParse(e);
				object ret = e.Value;
				// When a handler or converter changed the value, its result is used as is;
				// otherwise the formatter parses with the culture and null settings.
				if (!object.Equals(value, ret))
					return ret;

				return Renvaren.UIElements.Binding.Formatter.ParseObject(value, type, value == null ? propInfo.PropertyType : value.GetType(), null, null, m_cultureInfo, m_nullValue, this.GetDataSourceNullValue(type));
			}

			System.Windows.Forms.ConvertEventArgs cevent = new System.Windows.Forms.ConvertEventArgs(value, type);
            OnParse(cevent);
            System.Type underType = Renvaren.UIElements.Binding.Formatter.NullableUnwrap(type);
            // A value already of the target type, or DBNull, is returned unchanged.
            if (cevent.Value != null)
			{
                if (cevent.Value.GetType().IsSubclassOf(underType) || cevent.Value.GetType() == underType || cevent.Value is System.DBNull)
					return cevent.Value;
			}
            //an empty string is taken as null for nullable types
            if (value is string && string.IsNullOrEmpty((string)cevent.Value) && Renvaren.UIElements.Binding.Formatter.IsNullable(cevent.DesiredType))
                return null;

			if (value is System.IConvertible)
			{
				System.Globalization.CultureInfo culture = (m_cultureInfo == null) ? System.Globalization.CultureInfo.CurrentCulture : m_cultureInfo;
				value = Convert.ChangeType(value, underType, culture);
				if (value != null)
				    if (value.GetType().IsSubclassOf(underType) || value.GetType() == underType)
				        return value;
			}

			// Null here means the value could not be parsed; PullData treats it as a failed parse
			// for non-nullable targets.
			return null;
		} // ParseObject

		object FormatObject(object value)
		{
			var type = propInfo.PropertyType; //element field

			System.Windows.Forms.ConvertEventArgs cevent = new System.Windows.Forms.ConvertEventArgs(value, type);
			if(m_formattingEnabled)
			{
				this.OnFormat(cevent);
				// A reference comparison is used: any new object produced by a handler or
				// converter counts as handled, even one equal to the input.
				if(cevent.Value != value)
					return cevent.Value;
				return Renvaren.UIElements.Binding.Formatter.FormatObject(value, type, this.FormatString, this.m_cultureInfo, m_nullValue, this.dsNullValue);
			}

			OnFormat(cevent);
			value = cevent.Value;
			// An object-typed element property takes whatever the converter produced, with no
			// conversion.
			if (type == typeof(object)) //Converters translation
				return value; 
			if (value != null)
				if (value.GetType().IsSubclassOf(type) || value.GetType() == type)
					return value;

			if (value != null)
			{
                // String targets are produced with the binding culture, e.g. 1.5 becomes "1,5"
                // under a culture that uses a comma decimal separator.
                if (type == typeof(string)) // to string
                {
                    if (value is IConvertible)
                    {
                        CultureInfo info = (m_cultureInfo == null) ? System.Globalization.CultureInfo.CurrentCulture : m_cultureInfo;
                        return ((System.IConvertible)value).ToString(info);
                    }
                    else
                    {
                        return Convert.ToString(value);
                    }
                }
            }
            
			if (value is IConvertible)
			{
                CultureInfo info = (m_cultureInfo == null) ? System.Globalization.CultureInfo.CurrentCulture : m_cultureInfo;
				value = Convert.ChangeType(value, type, info); //to avoid "true" for textbox.text with FormattingEnabled = false
				if (value != null)
				    if (value.GetType().IsSubclassOf(type) || value.GetType() == type)
				        return value;
			}
			return value;
		}

        void Target_PropertyChanged(object sender, EventArgs e)
        {
            // Changes caused by SetPropValue itself are ignored, otherwise every push to the
            // element would be treated as a user edit and pulled straight back.
            if (inSetPropValue == false && IsBinding)
            {
                modified = true;
                if (DataSourceUpdateMode == System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged)
                {
                    PullData(false);
                    // PullData clears modified on success, so it is set again here; a later
                    // Validating pass then still pulls and reformats the value the user typed.
                    modified = true;
                }
            }
        }

		void Target_Validate(object sender, CancelEventArgs e)
		{
			try
			{
				// A true result means the write was cancelled or failed, so the element keeps
				// focus; exceptions also cancel focus loss rather than escaping the event.
				if (PullData(true))
					e.Cancel = true;
			}
			catch
			{
				e.Cancel = true;
			}
		}

        void BindingManagerMetaDataChanged(object sender, EventArgs e)
        {
            CheckBinding();
        }

        internal void BindingManagerCurrentItemChanged(object sender, EventArgs e)
        {
            // The binding state is refreshed first, because a suspend or resume of the manager can
            // change whether this binding is live.
            UpdateIsBinding();
            PushData();
        }

        internal void SetListManager(System.Windows.Forms.BindingManagerBase bindingManagerBase)
        {
            // Handler delegates are created once and reused so the same instances can be
            // unsubscribed later.
            if (m_bindingManagerCurrentItemChanged == null)
            {
                m_bindingManagerCurrentItemChanged = new EventHandler(BindingManagerCurrentItemChanged);
            }
            if (m_bindingManagerMetaDataChanged == null)
            {
                m_bindingManagerMetaDataChanged = new EventHandler(BindingManagerMetaDataChanged);
            }
            // Unhooks the old manager before switching, so events from a previous source stop
            // reaching this binding.
            if (BindingManagerBase != null)
            {
                BindingManagerBase.CurrentItemChanged -= m_bindingManagerCurrentItemChanged;
                if ((BindingManagerBase is System.Windows.Forms.CurrencyManager))
                    ((System.Windows.Forms.CurrencyManager)BindingManagerBase).MetaDataChanged -= m_bindingManagerMetaDataChanged;
            }

            m_bindingManagerBase = bindingManagerBase;
            if (BindingManagerBase != null)
            {
                BindingManagerBase.CurrentItemChanged += m_bindingManagerCurrentItemChanged;
                if ((BindingManagerBase is System.Windows.Forms.CurrencyManager))
                    ((System.Windows.Forms.CurrencyManager)BindingManagerBase).MetaDataChanged += m_bindingManagerMetaDataChanged;
            }
            this.BindToObject.SetBindingManagerBase(bindingManagerBase);

            // The manager affects IsBindable, so the binding is rechecked before pushing the new
            // current item.
            CheckBinding();
            if (IsBinding)
                PushData();
        }
		#endregion internally used methods

		#region Xml serialization

		/// <summary>
		/// Serializes an element binding to an XML element using the specified <see cref="UIWriter"/>.
		/// </summary>
		/// <param name="writer">An instance of <see cref="UIWriter"/> used for writing.</param>
		/// <param name="name">The name of the XML element to serialize to.</param>
		public void WriteXml(UIWriter writer, string name)
		{
			// A binding without a property name writes nothing. Attributes equal to their defaults
			// are omitted, and ReadXml leaves the matching fields unchanged when they are absent.
			if (m_propertyName == null)
				return;

			writer.WriteStartElement(name);

			writer.WriteAttributeString("PropertyName", m_propertyName);

			if (m_dataMember != null)
				writer.WriteAttributeString("DataMember", m_dataMember);

			if (m_formattingEnabled)
				writer.WriteAttributeString("FormattingEnabled", m_formattingEnabled.ToString());
			if (m_formatString != string.Empty)
				writer.WriteAttributeString("FormatString", m_formatString);
			if (m_dataSourceUpdateMode != DefaultDataSourceUpdateMode)
				writer.WriteAttributeString("DataSourceUpdateMode", m_dataSourceUpdateMode.ToString());
			if (m_controlUpdateMode != System.Windows.Forms.ControlUpdateMode.OnPropertyChanged)
				writer.WriteAttributeString("ControlUpdateMode", m_controlUpdateMode.ToString());

			writer.WriteEndElement();
		}

		/// <summary>
		/// Deserializes an element binding from an XML element using the specified <see cref="UIReader"/>.
		/// </summary>
		/// <param name="reader">An instance of <see cref="UIReader"/> to use for reading.</param>
		public void ReadXml(UIReader reader)
		{
			string lastAttrib;

			// Unknown attributes are ignored. Enum names are parsed case-insensitively, and an
			// invalid value throws from Enum.Parse or Convert.ToBoolean.
			while (reader.MoveToNextAttribute())
			{
				lastAttrib = reader.Name;
				switch (lastAttrib)
				{
					case "PropertyName":
						m_propertyName = reader.Value;
						break;
					case "DataMember":
						m_dataMember = reader.Value;
						break;
					case "FormatString":
						m_formatString = reader.Value;
						break;
					case "FormattingEnabled":
						m_formattingEnabled = Convert.ToBoolean(reader.Value);
						break;
					case "DataSourceUpdateMode":
						m_dataSourceUpdateMode = (System.Windows.Forms.DataSourceUpdateMode)Enum.Parse(typeof(System.Windows.Forms.DataSourceUpdateMode), reader.Value, true);
						break;
					case "ControlUpdateMode":
						m_controlUpdateMode = (System.Windows.Forms.ControlUpdateMode)Enum.Parse(typeof(System.Windows.Forms.ControlUpdateMode), reader.Value, true);
						break;
				}
			}
		}

		#endregion

		public delegate PropertyDescriptor GetCustomPropertyDescriptorHandler(string name);

		/// <summary>
		/// Specifies when to update the data source when the value of the UI property is updated if the property is not specified in its constructor.
		/// </summary>
		/// <value>One of the DataSourceUpdateMode values. The default is OnPropertyChanged.</value>
		/// <seealso cref="ElementBinding"/>
		/// <seealso cref="ControlUpdateMode"/>
		/// <seealso cref="DataSourceUpdateMode"/>
		public static System.Windows.Forms.DataSourceUpdateMode DefaultDataSourceUpdateMode = System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged;

		/// <summary>
		/// Gets or sets a value that indicates whether a DataException should be thrown when an exception occurs during the data binding.
		/// </summary>
		/// <value>True, if the DataException is thrown when an exception occurs during the data binding; otherwise false. The default is true.</value>
		public static bool ThrowExceptionOnInvalidBinding = true;
        
        string m_propertyName = null;
        string m_dataMember = null;

        IBindableElement m_element = null;
        System.Windows.Forms.BindingManagerBase m_bindingManagerBase = null;
        EventHandler m_bindingManagerCurrentItemChanged = null;
        EventHandler m_bindingManagerMetaDataChanged = null;

        #region events
        ElementBindingCompleteEventHandler onBindingCompleteDelegate;
        System.Windows.Forms.ConvertEventHandler onParse = null;
        System.Windows.Forms.ConvertEventHandler onFormat = null;
        #endregion events

    }


} //namespace Renvaren.UIElements
