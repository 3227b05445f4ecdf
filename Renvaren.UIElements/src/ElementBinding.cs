/*
 * Binds one property of an IBindableElement to a member of a data source and moves values in both
 * directions. Construction stores the settings and calls CheckBinding, which resolves the target
 * property (following dotted paths), an optional companion IsNull property and the element's
 * Validating event; UpdateIsBinding then decides whether the binding is live from the element, the
 * data source and the binding manager's suspension state. PushData reads the source through
 * BindToObject, formats the value and writes the target, while PullData reads the target, parses
 * it and writes the source. Target change notifications, validation and binding-manager events
 * start these transfers, flags block re-entry, and BindingComplete reports each outcome when
 * formatting is enabled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using Renvaren.UIElements.Binding;


namespace Renvaren.UIElements
{
    /// <summary>
    /// This class is almost exact copy of System.Windows.Forms.Binding from .NET 2.0 Framework
    /// </summary>
    public class ElementBinding : IUISerializable
    {
        /// <summary>
        /// Signature of a lookup from a property name to a PropertyDescriptor, stored per instance
        /// in the GetCustomPropertyDescriptor field.
        /// </summary>
        public delegate PropertyDescriptor GetCustomPropertyDescriptorHandler(string name);
        /// <summary>
        /// Shared default read by the field initializer and the convenience constructors, so
        /// changing it affects only bindings created afterwards; WriteXml compares against its
        /// current value to decide whether to omit the attribute.
        /// </summary>
        public static DataSourceUpdateMode DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
        public static bool ThrowExceptionOnInvalidBinding = true;
        public ElementBinding.GetCustomPropertyDescriptorHandler GetCustomPropertyDescriptor;

        /// <summary>
        /// The FormatString setter maps null to empty, but the constructor and ReadXml assign this
        /// field directly.
        /// </summary>
        private string m_formatString = string.Empty;
        /// <summary>
        /// True while the binding is live; only UpdateIsBinding changes it, and it gates handler
        /// attachment and every transfer.
        /// </summary>
        private bool bound;
        /// <summary>
        /// Raised while SetPropValue writes the target, so that Target_PropertyChanged ignores the
        /// change notification the binding caused itself.
        /// </summary>
        private bool inSetPropValue = false;
        /// <summary>
        /// Records a target edit since the last completed transfer; PullData skips properties that
        /// raise change events while this is false.
        /// </summary>
        private bool modified = false;
        /// <summary>
        /// Re-entry flag shared by PushData and PullData; it blocks a nested transfer only when
        /// formatting is enabled.
        /// </summary>
        private bool inPushOrPull = false;
        /// <summary>
        /// Stops a BindingComplete handler that starts another transfer from raising
        /// BindingComplete again inside itself.
        /// </summary>
        private bool inOnBindingComplete = false;
        private bool m_formattingEnabled = false;
        /// <summary>
        /// Null means CurrentCulture for the conversions done in this class; Formatter receives the
        /// field as it is.
        /// </summary>
        private CultureInfo m_cultureInfo;
        /// <summary>
        /// When set, it takes precedence over the Parse and Format event handlers in OnParse and
        /// OnFormat.
        /// </summary>
        private IElementBindingValueConverter m_converter;
        private object m_converterParameter;

        /// <summary>
        /// PropertyDescriptor of the target property
        /// </summary>
        private PropertyDescriptor propInfo = null;
        /// <summary>
        /// PropertyDescriptor of the target's IsNull property
        /// </summary>
        private PropertyDescriptor propIsNullInfo = null;
        /// <summary>
        /// The target object
        /// </summary>
        private object propObject = null;
        /// <summary>
        /// EventDescriptor of the target's validating event
        /// </summary>
        private EventDescriptor validateInfo = null;
        /// <summary>
        /// Source side of the binding: holds the data source, the member path, value access and
        /// BindToType.
        /// </summary>
        private Binding.BindToObject m_bindToObject = null;
        private ControlUpdateMode m_controlUpdateMode = ControlUpdateMode.OnPropertyChanged;
        private DataSourceUpdateMode m_dataSourceUpdateMode = DefaultDataSourceUpdateMode;
        /// <summary>
        /// Starts as Formatter's default for a null type; dsNullValueSet records whether the
        /// DataSourceNullValue setter replaced it, which decides what GetDataSourceNullValue
        /// returns.
        /// </summary>
        private object dsNullValue = Formatter.GetDefaultDataSourceNullValue(null);
        private bool dsNullValueSet = false;
        /// <summary>
        /// Written into the target property when the source value counts as null and the target has
        /// no usable IsNull companion.
        /// </summary>
        private object m_nullValue = null;
        private string m_propertyName;
        private string m_dataMember;
        private IBindableElement m_element = null;
        private BindingManagerBase m_bindingManagerBase = null;
        /// <summary>
        /// Both handlers are created once and kept, so the same delegates can be unsubscribed when
        /// SetListManager switches managers.
        /// </summary>
        private EventHandler m_bindingManagerCurrentItemChanged = null;
        private EventHandler m_bindingManagerMetaDataChanged = null;
        private ElementBindingCompleteEventHandler m_bindingCompleteHandler;
        private ConvertEventHandler m_parseHandler;
        private ConvertEventHandler m_formatHandler;


        /// <summary>
        /// Order matters: ReadXml must fill m_dataMember before BindToObject is built from it, and
        /// CheckBinding runs last; with no element assigned yet it only clears the target
        /// descriptors.
        /// </summary>
        internal ElementBinding(UIReader reader)
        {
            ReadXml(reader);
            m_bindToObject = new Binding.BindToObject(this, m_dataMember);
            CheckBinding();

        }
        /// <summary>
        /// The convenience overloads all delegate to the nine-argument constructor with the shared
        /// DefaultDataSourceUpdateMode, no null value, an empty format string and no converter
        /// unless one is supplied.
        /// </summary>
        public ElementBinding(string propertyName, string dataMember)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, null, null, null)
        {
        }
        public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, null)
        {
        }
        public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter, CultureInfo cultureInfo)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, cultureInfo)
        {
        }
        public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter, object converterParameter, CultureInfo cultureInfo)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, converterParameter, cultureInfo)
        {
        }

        public ElementBinding(string propertyName, string dataMember, bool formattingEnabled)
            : this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, formattingEnabled, string.Empty, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ElementBinding class with the specified
        /// property name, data member, formatting enabled and data
        /// source update mode values.
        /// </summary>
        /// <param name="propertyName">The name of the control's property to bind.</param>
        /// <param name="dataMember">The data member, or property, of the data source to bind.</param>
        /// <param name="dataSourceUpdateMode">One of the DataSourceUpdateMode values.</param>
        /// <param name="formattingEnabled">true if formatting is enabled; otherwise, false, the default..</param>
        public ElementBinding(string propertyName, string dataMember, DataSourceUpdateMode dataSourceUpdateMode, bool formattingEnabled)
            : this(propertyName, dataMember, dataSourceUpdateMode, null, formattingEnabled, string.Empty, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ElementBinding class with the specified
        /// property name, data member, data source update mode, null value
        /// and formatting enabled values.
        /// </summary>
        /// <param name="propertyName">The name of the control's property to bind.</param>
        /// <param name="dataMember">The data member, or property, of the data source to bind.</param>
        /// <param name="dataSourceUpdateMode">One of the DataSourceUpdateMode values.</param>
        /// <param name="nullValue">The value applied to the target property when the data source value is null.</param>
        /// <param name="formattingEnabled">true if formatting is enabled; otherwise, false, the default..</param>
        public ElementBinding(string propertyName, string dataMember, DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled)
            : this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, string.Empty, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ElementBinding class with the specified
        /// property name, data member, data source update mode, null value,
        /// formatting enabled value and formatting string values.
        /// </summary>
        /// <param name="propertyName">The name of the control's property to bind.</param>
        /// <param name="dataMember">The data member, or property, of the data source to bind.</param>
        /// <param name="dataSourceUpdateMode">One of the DataSourceUpdateMode values.</param>
        /// <param name="nullValue">The value applied to the target property when the data source value is null.</param>
        /// <param name="formattingEnabled">true if formatting is enabled; otherwise, false, the default..</param>
        /// <param name="formatString">A value indicating the formatting applied to the binding.</param>
        public ElementBinding(string propertyName, string dataMember, DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString)
            : this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, formatString, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ElementBinding class with the specified
        /// property name, data member, data source update mode, null value,
        /// formatting enabled value, formatting string and culture values.
        /// </summary>
        /// <param name="propertyName">The name of the control's property to bind.</param>
        /// <param name="dataMember">The data member, or property, of the data source to bind.</param>
        /// <param name="dataSourceUpdateMode">One of the DataSourceUpdateMode values.</param>
        /// <param name="nullValue">The value applied to the target property when the data source value is null.</param>
        /// <param name="formattingEnabled">true if formatting is enabled; otherwise, false, the default..</param>
        /// <param name="formatString">A value indicating the formatting applied to the binding.</param>
        /// <param name="cultureInfo">The culture used for formatting and parsing.</param>
        public ElementBinding(string propertyName, string dataMember, DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString, CultureInfo cultureInfo)
            : this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, formatString, null, null, cultureInfo)
        {
        }


        /// <summary>
        /// Initializes a new instance of the ElementBinding class with the specified
        /// property name, data member, data source update mode, null value,
        /// formatting enabled value, formatting string, converter and culture values.
        /// </summary>
        /// <param name="propertyName">The name of the control's property to bind.</param>
        /// <param name="dataMember">The data member, or property, of the data source to bind.</param>
        /// <param name="dataSourceUpdateMode">One of the DataSourceUpdateMode values.</param>
        /// <param name="nullValue">The value applied to the target property when the data source value is null.</param>
        /// <param name="formattingEnabled">true if formatting is enabled; otherwise, false, the default..</param>
        /// <param name="formatString">A value indicating the formatting applied to the binding.</param>
        /// <param name="converter">The converter used to format and parse values.</param>
        /// <param name="converterParameter">The parameter passed to the converter.</param>
        /// <param name="cultureInfo">The culture used for formatting and parsing.</param>
        public ElementBinding(string propertyName, string dataMember, DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString, IElementBindingValueConverter converter, object converterParameter, CultureInfo cultureInfo)
        {
            this.m_propertyName = propertyName;
            this.m_dataMember = dataMember;
            // BindToObject must exist before CheckBinding, which calls into it first.
            this.m_bindToObject = new Binding.BindToObject(this, dataMember);
            this.m_formatString = formatString;
            this.m_formattingEnabled = formattingEnabled;
            this.m_cultureInfo = cultureInfo;
            this.m_nullValue = nullValue;
            this.m_dataSourceUpdateMode = dataSourceUpdateMode;
            this.m_converter = converter;
            this.m_converterParameter = converterParameter;
            // No element is set during construction, so CheckBinding only clears the descriptors
            // here and the binding stays inactive until SetBindableElement and SetListManager run.
            this.CheckBinding();
        }

        #region public properties

        /// <summary>
        /// May be a dotted path such as "Font.Size"; CheckBinding walks each segment starting from
        /// the element.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return this.m_propertyName;
            }
        }
        public string DataMember
        {
            get
            {
                return this.m_dataMember;
            }
        }
        public IBindableElement BindableElement
        {
            get
            {
                return this.m_element;
            }
        }

        /// <summary>
        ///    <para>Indicates when the control 
        ///       value is pushed back into the 
        ///       data source.</para>
        /// </summary>
        public DataSourceUpdateMode DataSourceUpdateMode
        {
            get
            {
                return m_dataSourceUpdateMode;
            }
            // Unlike the other settings, changing this pushes nothing; it only affects later calls
            // to PullData and Target_PropertyChanged.
            set
            {
                if (m_dataSourceUpdateMode != value)
                {
                    m_dataSourceUpdateMode = value;
                }
            }
        }


        /// <summary>
        ///    <para>Indicates how the control's value is pushed into
        ///    its associated property.</para>
        /// </summary>
        public ControlUpdateMode ControlUpdateMode
        {
            get
            {
                return m_controlUpdateMode;
            }
            // While bound, the target is refreshed; PushData does nothing on its own when the new
            // mode is Never.
            set
            {
                if (m_controlUpdateMode != value)
                {
                    m_controlUpdateMode = value;
                    if (this.IsBinding)
                    {
                        this.PushData();
                    }
                }
            }
        }


        /// <summary>
        ///    <para> Indicates whether
        ///       formatting is enabled for this binding.</para>
        /// </summary>
        public bool FormattingEnabled
        {
            get
            {
                return m_formattingEnabled;
            }
            // While bound, the target is refreshed so it shows the value under the new formatting
            // rules.
            set
            {
                if (m_formattingEnabled != value)
                {
                    m_formattingEnabled = value;
                    if (this.IsBinding)
                    {
                        this.PushData();
                    }
                }
            }
        }


        /// <summary>
        /// Indicates the formatting applied to this binding.
        /// </summary>
        public string FormatString
        {
            get
            {
                return m_formatString;
            }
            set
            {
                // Null is stored as empty, which keeps the equality check here and the empty check
                // in WriteXml consistent; assigning an equal string causes no push.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (!value.Equals(m_formatString))
                {
                    m_formatString = value;
                    if (this.IsBinding)
                    {
                        this.PushData();
                    }
                }
            }
        }

        public CultureInfo CultureInfo
        {
            get
            {
                return m_cultureInfo;
            }
            set
            {
                // CultureInfo does not overload ==, so this compares references: assigning a
                // different object for the same culture still pushes.
                if (m_cultureInfo != value)
                {
                    m_cultureInfo = value;
                    if (this.IsBinding)
                    {
                        this.PushData();
                    }
                }
            }
        }

        public IElementBindingValueConverter Converter
        {
            get
            {
                return m_converter;
            }
            set
            {
                // A new converter replaces the Parse and Format handlers in OnParse and OnFormat,
                // so a bound target is refreshed right away.
                if (m_converter != value)
                {
                    m_converter = value;
                    if (this.IsBinding)
                    {
                        this.PushData();
                    }
                }
            }
        }

        public object ConverterParameter
        {
            get
            {
                return m_converterParameter;
            }
            set
            {
                // Compared as object references, so assigning a new boxed value equal to the
                // current one still counts as a change and pushes.
                if (m_converterParameter != value)
                {
                    m_converterParameter = value;
                    if (this.IsBinding)
                    {
                        this.PushData();
                    }
                }
            }
        }


        /// <summary>
        ///    <para>Gets or sets the value that will be
        ///       used in place of DBNull.Value in the data source.</para>
        /// </summary>
        public object DataSourceNullValue
        {
            get
            {
                return dsNullValue;
            }
            set
            {
                // Uses Equals, so an equal boxed value is not a change. While bound, the current
                // source value is tested against both markers: if it matched the old marker,
                // WriteValue sends the target value back through the new settings, and if it
                // matches the new marker, ReadValue reloads the target. Both can run, always write
                // first, then read.
                if (!object.Equals(dsNullValue, value))
                {
                    object oldNullValue = dsNullValue;
                    dsNullValue = value;
                    // From now on GetDataSourceNullValue returns this value instead of a
                    // type-specific default.
                    dsNullValueSet = true;
                    if (IsBinding)
                    {

                        Binding.BindToObject bd = this.BindToObject;
                        object dataSourceValue = bd.GetValue();

                        if (Formatter.IsNullData(dataSourceValue, oldNullValue))
                        {
                            WriteValue();
                        }
                        if (Formatter.IsNullData(dataSourceValue, value))
                        {
                            ReadValue();
                        }
                    }
                }
            }
        }
        public object NullValue
        {
            get
            {
                return m_nullValue;
            }
            set
            {
                // Pushes only when the source value currently counts as null under dsNullValue,
                // because only then does NullValue appear in the target.
                if (!object.Equals(m_nullValue, value))
                {
                    m_nullValue = value;
                    if (this.IsBinding && Formatter.IsNullData(BindToObject.GetValue(), dsNullValue))
                    {
                        PushData();
                    }
                }
            }
        }

        public bool IsBinding
        {
            get
            {
                return this.bound;
            }
        }

        #endregion

        #region internal properties

        /// <summary>
        /// Requires an element, a non-empty property name, a data source and a binding manager;
        /// UpdateIsBinding adds the check that the manager is not suspended.
        /// </summary>
        internal bool IsBindable
        {
            get
            {
                return m_element != null && m_propertyName.Length > 0 && this.BindToObject.DataSource != null && this.BindingManagerBase != null;
            }
        }

        internal BindingManagerBase BindingManagerBase
        {
            get
            {
                return m_bindingManagerBase;
            }
        }

        internal Binding.BindToObject BindToObject
        {
            get
            {
                return m_bindToObject;
            }
        }
        #endregion

        #region Set internal properties

        /// <summary>
        /// Swaps the target element and undoes the swap on failure: handlers are detached, the
        /// element is replaced and handlers reattached, and if CheckBinding throws for the new
        /// element (unknown or read-only property, or any other exception it raises), the old
        /// element is restored the same way and the exception is rethrown.
        /// </summary>
        internal void SetBindableElement(IBindableElement element)
        {
            if (this.m_element != element)
            {
                IBindableElement oldElement = m_element;
                // Detaches with the current descriptors before the element changes;
                // BindTarget(true) attaches only while IsBinding is already true.
                this.BindTarget(false);
                this.m_element = element;
                this.BindTarget(true);
                try
                {
                    this.CheckBinding();
                }
                catch
                {
                    this.BindTarget(false);
                    this.m_element = oldElement;
                    this.BindTarget(true);
                    throw;
                }
            }
        }
        /// <summary>
        /// Moves the CurrentItemChanged subscription, and for a CurrencyManager the MetaDataChanged
        /// one, from the previous manager to the new one. It then hands the manager to
        /// BindToObject, resolves the target again and pushes the current item if the binding is
        /// live. Passing null detaches, and because IsBindable needs a manager, the binding becomes
        /// inactive.
        /// </summary>
        internal void SetListManager(BindingManagerBase bindingManagerBase)
        {
            if (m_bindingManagerCurrentItemChanged == null)
            {
                m_bindingManagerCurrentItemChanged = new EventHandler(this.BindingManagerCurrentItemChanged);
            }
            if (m_bindingManagerMetaDataChanged == null)
            {
                m_bindingManagerMetaDataChanged = new EventHandler(this.BindingManagerMetaDataChanged);
            }

            if (this.BindingManagerBase != null)
            {
                this.BindingManagerBase.CurrentItemChanged -= m_bindingManagerCurrentItemChanged;

                if (this.BindingManagerBase is CurrencyManager)
                {
                    ((CurrencyManager)this.BindingManagerBase).MetaDataChanged -= m_bindingManagerMetaDataChanged;
                }
            }

            this.m_bindingManagerBase = bindingManagerBase;

            if (this.BindingManagerBase != null)
            {
                this.BindingManagerBase.CurrentItemChanged += m_bindingManagerCurrentItemChanged;

                if (this.BindingManagerBase is CurrencyManager)
                {
                    ((CurrencyManager)this.BindingManagerBase).MetaDataChanged += m_bindingManagerMetaDataChanged;
                }

            }

            // BindToObject must see the new manager before CheckBinding, which starts by calling
            // BindToObject.CheckBinding.
            this.BindToObject.SetBindingManagerBase(bindingManagerBase);
            this.CheckBinding();

            // UpdateIsBinding inside CheckBinding already pushes on a change from inactive to
            // live; this push also refreshes a binding that stayed live, against the new manager's
            // current item.
            if (this.IsBinding)
            {
                this.PushData();
            }
        }
        #endregion

        /// <summary>
        /// Resolves the target by walking each dot-separated segment of PropertyName through
        /// TypeDescriptor, keeping the owner of the last segment as propObject, then looks up a
        /// companion named after the last segment plus "IsNull" on that owner and the element's
        /// Validating event, and finally re-evaluates IsBinding. Throws ArgumentException when a
        /// segment is missing, or when the final property is read-only and ControlUpdateMode is not
        /// Never. Example: "Font.Size" reads Font from the element and binds Size on that Font
        /// object.
        /// </summary>
        void CheckBinding()
        {
            this.BindToObject.CheckBinding();
            // Without an element, a property name or a data source there is nothing to bind to.
            // Descriptors are cleared, propIsNullInfo too.
            if (this.m_element == null || this.m_propertyName.Length <= 0 || this.BindToObject.DataSource == null)
            {
                // UpdateIsBinding runs before the descriptors are cleared, so if the binding was
                // live, BindTarget(false) can still find the old descriptors and detach its
                // handlers.
                this.UpdateIsBinding();
                // unbind
                this.propInfo = null;
                this.validateInfo = null;
                this.propObject = null;
                this.propIsNullInfo = null;
                return;
            }
            m_element.DataBindings.CheckDuplicates(this);

            PropertyDescriptorCollection props = null;
            PropertyDescriptor propertyInfo = null;
            // The loop overwrites this and always runs at least once, because Split returns at
            // least one element; the final value uses only the last segment, so "Font.Size" gives
            // "SizeIsNull".
            string nameOfIsNull = m_propertyName + "IsNull";

            object target = this.m_element;
            string[] names = m_propertyName.Split('.');
            for (int i = 0; i < names.Length; ++i)
            {
                // props keeps the collection from the last iteration, so the IsNull lookup below
                // searches the same object that owns the bound property.
                props = TypeDescriptor.GetProperties(target);
                // Matching ignores case, so "text" finds a property named "Text".
                propertyInfo = props.Find(names[i], true);

                if (propertyInfo == null)
                {
                    throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", this.m_propertyName));
                }
                if (i < names.Length - 1)
                {
                    // Intermediate segments are read once, here; propObject keeps that object
                    // until CheckBinding runs again.
                    target = propertyInfo.GetValue(target);
                }
                nameOfIsNull = names[i] + "IsNull";
            }


            if (props == null)
            {
                throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", this.m_propertyName));
            }

            PropertyDescriptor isNullInfo = props.Find(nameOfIsNull, true);
            if (propertyInfo == null)
            {
                throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", this.m_propertyName));
            }

            // A read-only target is accepted only with ControlUpdateMode.Never, under which
            // ordinary pushes skip writing to it.
            if (propertyInfo.IsReadOnly && this.ControlUpdateMode != ControlUpdateMode.Never)
            {
                throw new ArgumentException(string.Format("Cannot bind to property '{0}' because it is read-only.", this.m_propertyName));
            }
            this.propInfo = propertyInfo;
            this.propObject = target;

            Type bindingType = this.propInfo.PropertyType;

            // The companion is used only if it is a writable bool; otherwise SetPropValue falls
            // back to writing NullValue into the main property.
            if (isNullInfo != null && isNullInfo.PropertyType == typeof(bool) && !isNullInfo.IsReadOnly)
            {
                this.propIsNullInfo = isNullInfo;
            }
            else
            {
                this.propIsNullInfo = null;
            }

            // Validating is looked up on the element itself, not on propObject, even for dotted
            // paths.
            EventDescriptorCollection events = TypeDescriptor.GetEvents(this.m_element);
            this.validateInfo = events.Find("Validating", true);
            this.UpdateIsBinding();
        }

        /// <summary>
        /// Recomputes whether the binding is live and reacts only to a change: it attaches or
        /// detaches the target handlers and, when becoming live, pushes the source value unless
        /// ControlUpdateMode is Never. A repeated call with no change does nothing.
        /// </summary>
        internal void UpdateIsBinding()
        {
            bool canBind = this.IsBindable && !this.BindingManagerBase.IsBindingSuspended;
            if (this.bound != canBind)
            {
                // bound must be set first, because BindTarget(true) attaches only when IsBinding
                // is already true.
                this.bound = canBind;
                this.BindTarget(canBind);
                if (this.bound)
                {
                    if (this.ControlUpdateMode != ControlUpdateMode.Never)
                    {
                        this.PushData();
                    }
                }
            }
        }

        /// <summary>
        /// Attaching requires IsBinding, while detaching does not, so detaching still works after
        /// bound has been cleared. A freshly created delegate removes the earlier one because
        /// delegates with the same target and method compare equal.
        /// </summary>
        void BindTarget(bool bind)
        {
            if (bind)
            {
                if (this.IsBinding)
                {
                    if (this.propInfo != null && this.m_element != null && this.propObject != null)
                    {
                        EventHandler propertyChangedHandler = new EventHandler(this.Target_PropertyChanged);
                        this.propInfo.AddValueChanged(this.propObject, propertyChangedHandler);
                    }

                    if (this.validateInfo != null)
                    {
                        CancelEventHandler validateHandler = new CancelEventHandler(this.Target_Validate);
                        this.validateInfo.AddEventHandler(this.m_element, validateHandler);
                    }
                }
                return;
            }

            if (this.propInfo != null && this.m_element != null && this.propObject != null)
            {
                EventHandler propertyChangedHandler = new EventHandler(this.Target_PropertyChanged);
                this.propInfo.RemoveValueChanged(this.propObject, propertyChangedHandler);
            }

            if (this.validateInfo != null)
            {
                CancelEventHandler validateHandler = new CancelEventHandler(this.Target_Validate);
                this.validateInfo.RemoveEventHandler(this.m_element, validateHandler);
            }
        }
        /// <summary>
        /// Non-forced pull, used by validation and by target property changes.
        /// </summary>
        internal bool PullData(bool reformat)
        {
            return this.PullData(reformat, false);
        }
        /// <summary>
        /// Moves the target value into the data source. It returns true only as a request to
        /// cancel, for example validation, which happens only with formatting enabled when
        /// BindingComplete ends cancelled. Without force it skips when the target raises change
        /// events and has no pending edit, or when DataSourceUpdateMode is Never. With reformat,
        /// the resulting value is formatted back into the target.
        /// </summary>
        internal bool PullData(bool reformat, bool force)
        {
            if (this.ControlUpdateMode == ControlUpdateMode.Never)
            {
                // With Never the target is not rewritten, even when the caller asks for
                // reformatting.
                reformat = false;
            }
            bool success = false;
            object value = null;
            Exception ex = null;

            if (IsBinding)
            {
                // Properties without change notifications can never set modified, so they are
                // pulled every time.
                if (!force && propInfo.SupportsChangeEvents && !modified)
                {
                    return false;
                }
                if (!force && this.DataSourceUpdateMode == DataSourceUpdateMode.Never)
                {
                    return false;
                }
                // Without formatting, nested calls are let through.
                if (this.inPushOrPull && this.m_formattingEnabled) //reentrance guard
                {
                    return false;
                }
                this.inPushOrPull = true;
                // GetPropValue maps an empty target to DataSourceNullValue before parsing.
                object oldValue = this.GetPropValue();

                try
                {
                    value = ParseObject(oldValue);

                }
                catch (Exception e)
                {
                    // A parse failure is kept and handled below as a restore rather than thrown
                    // immediately.
                    ex = e;
                }
                try
                {
                    // Restore path: on a parse failure, or when parsing without formatting gave
                    // null for a non-nullable source type, the current source value is kept and
                    // success marks that the source must not be written. Example: with formatting
                    // off, the text "abc" for an int member makes Convert.ChangeType throw in
                    // OnParse, so the source keeps its int.
                    if (ex != null || !FormattingEnabled && value == null && !Formatter.IsNullable(this.BindToObject.BindToType))
                    {
                        success = true;
                        value = m_bindToObject.GetValue();
                    }
                    if (reformat)
                    {
                        // With formatting enabled, a restored value is not written back into the
                        // target; without formatting, the target is always refreshed.
                        if (!FormattingEnabled || !success)
                        {
                            object oldvalue = FormatObject(value);
                            // With formatting enabled, the target is rewritten only when forced or
                            // when the formatted value differs from what it holds.
                            if (force == true || !FormattingEnabled || !object.Equals(oldvalue, oldValue))
                            {
                                SetPropValue(oldvalue);
                            }
                        }
                    }
                    // The source is written only on the normal path, never after a restore.
                    if (!success)
                    {
                        m_bindToObject.SetValue(value);
                    }
                }
                catch (Exception e)
                {
                    ex = e;
                    // Without formatting, exceptions escape to the caller, where Target_Validate
                    // turns them into a cancel; with formatting they are reported through
                    // BindingComplete instead.
                    if (!FormattingEnabled)
                    {
                        throw;
                    }
                }
                finally
                {
                    inPushOrPull = false;
                }
                // With formatting, modified is cleared only when BindingComplete reports success
                // and is not cancelled, so a failed pull stays pending and runs again on the next
                // validation.
                if (this.FormattingEnabled)
                {
                    ElementBindingCompleteEventArgs bindingCompleteEventArgs = this.CreateBindingCompleteEventArgs(BindingCompleteContext.DataSourceUpdate, ex);
                    this.OnBindingComplete(bindingCompleteEventArgs);
                    if (bindingCompleteEventArgs.BindingCompleteState == BindingCompleteState.Success && !bindingCompleteEventArgs.Cancel)
                    {
                        this.modified = false;
                    }
                    return bindingCompleteEventArgs.Cancel;
                }
                // Without formatting, a completed pull always clears the pending edit.
                modified = false;
            }
            return false;
        }

        internal bool PushData()
        {
            return this.PushData(false);
        }

        /// <summary>
        /// Moves the source value into the target through FormatObject; force bypasses
        /// ControlUpdateMode.Never, which ReadValue relies on. When the binding is not live it
        /// writes null, so SetPropValue sets the IsNull companion or writes NullValue. Returns
        /// BindingComplete's Cancel with formatting enabled and false otherwise.
        /// </summary>
        internal bool PushData(bool force)
        {
            object dataSourceValue = null;
            Exception ex = null;

            if (force || this.ControlUpdateMode != ControlUpdateMode.Never)
            {
                if (this.inPushOrPull && this.m_formattingEnabled) //reentrance guard
                {
                    return false;
                }
                inPushOrPull = true;
                try
                {
                    if (this.IsBinding)
                    {
                        dataSourceValue = BindToObject.GetValue();
                        object formattedValue = this.FormatObject(dataSourceValue);
                        SetPropValue(formattedValue);
                        // The target now matches the source, so no edit is pending.
                        this.modified = false;
                    }
                    else
                    {
                        this.SetPropValue(null);
                    }
                }
                catch (Exception e)
                {
                    ex = e;
                    if (!FormattingEnabled)
                    {
                        throw;
                    }
                }
                finally
                {
                    inPushOrPull = false;
                }
                if (this.FormattingEnabled)
                {
                    ElementBindingCompleteEventArgs bindingCompleteEventArgs = this.CreateBindingCompleteEventArgs(BindingCompleteContext.ControlUpdate, ex);
                    this.OnBindingComplete(bindingCompleteEventArgs);
                    return bindingCompleteEventArgs.Cancel;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the target, mapping both a true IsNull companion and a null property value to
        /// DataSourceNullValue, so parsing sees the source's null marker rather than null.
        /// </summary>
        object GetPropValue()
        {
            bool isNull = false;

            if (propIsNullInfo != null)
            {
                isNull = (bool)this.propIsNullInfo.GetValue(this.propObject);
            }

            if (isNull)
            {
                return DataSourceNullValue;
            }

            object propValue = this.propInfo.GetValue(this.propObject);
            if (propValue == null)
            {
                propValue = this.DataSourceNullValue;
            }

            return propValue;
        }

        /// <summary>
        /// Writes the target with inSetPropValue raised, so the resulting change notification is
        /// not taken as a user edit; the finally block lowers the flag even if the setter throws.
        /// Null, or a value matching the source null marker, goes to the IsNull companion when
        /// there is one; otherwise NullValue is written to the property itself.
        /// </summary>
        void SetPropValue(object value)
        {
            this.inSetPropValue = true;

            try
            {
                if (value == null || Formatter.IsNullData(value, DataSourceNullValue))
                {
                    if (propIsNullInfo != null)
                    {
                        this.propIsNullInfo.SetValue(this.propObject, true);
                    }

                    else
                    {
                        this.propInfo.SetValue(this.propObject, this.NullValue);
                    }

                }
                else
                {
                    this.propInfo.SetValue(this.propObject, value);
                }
            }
            finally
            {
                this.inSetPropValue = false;
            }
        }

        /// <summary>
        /// Returns Formatter's default for the given type until DataSourceNullValue has been set
        /// explicitly; the formatting parse path passes the result to Formatter.ParseObject.
        /// </summary>
        object GetDataSourceNullValue(Type type)
        {
            if (!dsNullValueSet)
            {
                return Formatter.GetDefaultDataSourceNullValue(type);
            }
            else
            {
                return dsNullValue;
            }
        }

        /// <summary>
        /// An exception gives state Exception with Cancel preset to true. Otherwise a non-empty
        /// DataErrorText from BindToObject gives state DataError with Cancel false, and anything
        /// else gives Success. Example: a pull whose source reports an error text ends as
        /// DataError, so PullData leaves the edit pending but returns false unless a handler sets
        /// Cancel.
        /// </summary>
        ElementBindingCompleteEventArgs CreateBindingCompleteEventArgs(BindingCompleteContext context, Exception ex)
        {
            bool cancel = false;
            string txt = string.Empty;
            BindingCompleteState state = BindingCompleteState.Success;
            if (ex != null)
            {
                txt = ex.Message;
                state = BindingCompleteState.Exception;
                cancel = true;
            }
            else
            {
                txt = BindToObject.DataErrorText;
                if (!string.IsNullOrEmpty(txt))
                {
                    state = BindingCompleteState.DataError;
                }
            }
            return new ElementBindingCompleteEventArgs(this, state, context, txt, ex, cancel);
        }

        public event ElementBindingCompleteEventHandler BindingComplete
        {
            // Lock-free add: the combined delegate is published with CompareExchange, and the loop
            // retries if another thread changed the field between the read and the swap.
            add
            {
                ElementBindingCompleteEventHandler handler = m_bindingCompleteHandler;
                ElementBindingCompleteEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    ElementBindingCompleteEventHandler newHandler = (ElementBindingCompleteEventHandler)Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ElementBindingCompleteEventHandler>(ref m_bindingCompleteHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
            // Same retry loop as add, with Delegate.Remove.
            remove
            {
                ElementBindingCompleteEventHandler handler = m_bindingCompleteHandler;
                ElementBindingCompleteEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    ElementBindingCompleteEventHandler newHandler = (ElementBindingCompleteEventHandler)Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ElementBindingCompleteEventHandler>(ref m_bindingCompleteHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
        }
        /// <summary>
        /// Handler exceptions become e.Cancel = true, except for the listed fatal kinds, which
        /// propagate. The flag drops a nested notification raised while a handler runs.
        /// </summary>
        protected virtual void OnBindingComplete(ElementBindingCompleteEventArgs e)
        {
            if (inOnBindingComplete) //reentrance guard
            {
                return;
            }
            try
            {
                inOnBindingComplete = true;
                if (this.m_bindingCompleteHandler != null)
                {
                    m_bindingCompleteHandler(this, e);
                }
            }
            catch (Exception ex)
            {
                if (((((ex is NullReferenceException) || (ex is StackOverflowException)) || (ex is OutOfMemoryException)) || (ex is System.Threading.ThreadAbortException)))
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

        public event ConvertEventHandler Parse
        {
            // Same lock-free CompareExchange loop as BindingComplete.
            add
            {
                ConvertEventHandler handler = m_parseHandler;
                ConvertEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    ConvertEventHandler newHandler = (ConvertEventHandler)Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ConvertEventHandler>(ref m_parseHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);

            }
            remove
            {
                ConvertEventHandler handler = m_parseHandler;
                ConvertEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    ConvertEventHandler newHandler = (ConvertEventHandler)Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ConvertEventHandler>(ref m_parseHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);

            }
        }
        /// <summary>
        /// Uses the converter if there is one, and the Parse event only when there is no converter.
        /// Afterwards, with formatting disabled, an IConvertible value of the wrong type is
        /// converted with the binding culture to the type returned by Formatter.NullableUnwrap.
        /// Example: the string "42" aimed at an int destination becomes the int 42.
        /// </summary>
        protected virtual void OnParse(ConvertEventArgs cevent)
        {
            if (m_converter != null)
            {
                CultureInfo culture = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
                cevent.Value = m_converter.Parse(cevent.Value, cevent.DesiredType, m_converterParameter, culture);
            }
            else if (m_parseHandler != null)
            {
                m_parseHandler(this, cevent);
            }
            if (cevent.DesiredType != null && cevent.Value != null)
            {
                Type bindingType = Formatter.NullableUnwrap(cevent.DesiredType);
                if (!bindingType.IsInstanceOfType(cevent.Value) && !this.m_formattingEnabled && !(cevent.Value is DBNull) && cevent.Value is IConvertible)
                {
                    // An empty string for a nullable destination is left as it is; ParseObject
                    // turns that case into null.
                    if (cevent.Value is string && string.IsNullOrEmpty((string)cevent.Value) && Formatter.IsNullable(cevent.DesiredType)) return;
                    cevent.Value = Convert.ChangeType(cevent.Value, bindingType, m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture);
                }

            }
        }
        public event ConvertEventHandler Format
        {
            // Same lock-free CompareExchange loop as BindingComplete.
            add
            {
                ConvertEventHandler handler = m_formatHandler;
                ConvertEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    ConvertEventHandler newHandler = (ConvertEventHandler)Delegate.Combine(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ConvertEventHandler>(ref m_formatHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);
            }
            remove
            {
                ConvertEventHandler handler = m_formatHandler;
                ConvertEventHandler oldHandler;
                do
                {
                    oldHandler = handler;
                    ConvertEventHandler newHandler = (ConvertEventHandler)Delegate.Remove(oldHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange<ConvertEventHandler>(ref m_formatHandler, newHandler, oldHandler);
                }
                while (handler != oldHandler);

            }
        }

        /// <summary>
        /// Same precedence as OnParse, but the fallback conversion targets DesiredType directly,
        /// without Formatter.NullableUnwrap.
        /// </summary>
        protected virtual void OnFormat(ConvertEventArgs cevent)
        {
            if (m_converter != null)
            {
                CultureInfo culture = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
                cevent.Value = m_converter.Format(cevent.Value, cevent.DesiredType, m_converterParameter, culture);
            }
            else if (m_formatHandler != null)
            {
                m_formatHandler(this, cevent);
            }
            // This uses the binding culture, or CurrentCulture when none is set, like the
            // conversions in FormatObject.
            if (!m_formattingEnabled && !(cevent.Value is DBNull) && cevent.DesiredType != null && !cevent.DesiredType.IsInstanceOfType(cevent.Value) && cevent.Value is IConvertible)
            {
                cevent.Value = Convert.ChangeType(cevent.Value, cevent.DesiredType, m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Turns a target value into a value for BindToType. With formatting enabled, a converter
        /// or Parse handler that changes the value wins, and otherwise Formatter.ParseObject does
        /// the work with the null values. Without formatting, OnParse's result is kept if it has
        /// the unwrapped type or is DBNull; otherwise an empty string for a nullable type gives
        /// null, an IConvertible is converted, and anything else gives null.
        /// </summary>
        private object ParseObject(object value)
        {
            Type bindingType = this.BindToObject.BindToType;
            if (this.m_formattingEnabled)
            {
                ConvertEventArgs cevent = new ConvertEventArgs(value, bindingType);
                this.OnParse(cevent);
                object parsedObject = cevent.Value;
                // A handler that returns an equal value counts as no change, so Formatter still
                // runs.
                if (!object.Equals(value, parsedObject))
                {
                    return parsedObject;
                }
                // When value is null, the target property's type is passed to Formatter as the
                // source type.
                return Formatter.ParseObject(value, bindingType, value == null ? propInfo.PropertyType : value.GetType(), null, null, m_cultureInfo, m_nullValue, this.GetDataSourceNullValue(bindingType));
            }



            ConvertEventArgs parseEvent = new ConvertEventArgs(value, bindingType);
            this.OnParse(parseEvent);
            Type unwrappedType = Formatter.NullableUnwrap(bindingType);
            if (parseEvent.Value != null)
            {
                if (parseEvent.Value.GetType().IsSubclassOf(unwrappedType) || parseEvent.Value.GetType() == unwrappedType || parseEvent.Value is DBNull)
                {
                    return parseEvent.Value;
                }
            }
            if (value is string && string.IsNullOrEmpty((string)parseEvent.Value) && Formatter.IsNullable(parseEvent.DesiredType))
                return null;

            // Returning null here for a non-nullable BindToType makes PullData take its restore
            // path.
            if (value is IConvertible)
            {
                CultureInfo culture = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
                value = Convert.ChangeType(value, unwrappedType, culture);
                if (value != null)
                {
                    if (value.GetType().IsSubclassOf(unwrappedType) || value.GetType() == unwrappedType)
                    {
                        return value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns a source value into a value for the target property type. With formatting enabled,
        /// a converter or Format handler that returns a different object wins, and otherwise
        /// Formatter.FormatObject applies FormatString, culture and null values. Without
        /// formatting, object-typed targets take the value as it is, matching types pass through,
        /// string targets get IConvertible.ToString, other IConvertible values go through
        /// Convert.ChangeType, and anything else is returned unchanged.
        /// </summary>
        private object FormatObject(object value)
        {
            Type controlType = propInfo.PropertyType;
            ConvertEventArgs cevent = new ConvertEventArgs(value, controlType);
            if (m_formattingEnabled)
            {
                this.OnFormat(cevent);
                // Reference comparison: a boxed value produced by a handler counts as changed even
                // when it equals the input.
                if (cevent.Value != value)
                {
                    return cevent.Value;
                }
                return Formatter.FormatObject(value, controlType, m_formatString, m_cultureInfo, m_nullValue, dsNullValue);
            }
            this.OnFormat(cevent);
            value = cevent.Value;
            if (controlType == typeof(object))
            {
                return value;
            }
            if (value != null)
            {
                if (value.GetType().IsSubclassOf(controlType) || value.GetType() == controlType)
                {
                    return value;
                }
            }
            if ((value != null) && (controlType == typeof(string)))
            {
                if (value is IConvertible)
                {
                    CultureInfo culture = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
                    // Example: the double 1234.5 shown in a string property under the German
                    // culture becomes "1234,5".
                    return ((IConvertible)value).ToString(culture);
                }
                return Convert.ToString(value);
            }
            if (value is IConvertible)
            {
                CultureInfo culture = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
                value = Convert.ChangeType(value, controlType, culture);
                if (value != null)
                {
                    if (value.GetType().IsSubclassOf(controlType) || value.GetType() == controlType)
                    {
                        return value;
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Reacts only to edits not made by SetPropValue. It marks the edit as pending and, in
        /// OnPropertyChanged mode, pulls at once without reformatting; modified is set again
        /// afterwards, so the pull during Validating still runs and reformats the target.
        /// </summary>
        private void Target_PropertyChanged(object sender, EventArgs e)
        {
            if (!this.inSetPropValue && this.IsBinding)
            {
                modified = true;
                if (this.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged)
                {
                    this.PullData(false);
                    modified = true;
                }
            }
        }
        /// <summary>
        /// Pulls with reformatting when the element validates; a cancel request or any exception
        /// cancels the validation.
        /// </summary>
        private void Target_Validate(object sender, CancelEventArgs e)
        {
            try
            {
                if (this.PullData(true))
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }

        }
        /// <summary>
        /// A metadata change from a CurrencyManager can invalidate the resolved descriptors, so the
        /// target is resolved again.
        /// </summary>
        private void BindingManagerMetaDataChanged(object sender, EventArgs e)
        {
            this.CheckBinding();
        }
        /// <summary>
        /// On a position change, liveness is re-evaluated, which may push on its own if the binding
        /// becomes live, and then the new current item is pushed.
        /// </summary>
        internal void BindingManagerCurrentItemChanged(object sender, EventArgs e)
        {
            this.UpdateIsBinding();
            this.PushData();
        }

        /// <summary>
        ///    <para>Loads the data into the
        ///       control's property.</para>
        /// </summary>
        public void ReadValue()
        {
            // force pushes even when ControlUpdateMode is Never.
            PushData(true);
        }

        /// <summary>
        ///    <para>Writes the control's property
        ///       value into the data source.</para>
        /// </summary>
        public void WriteValue()
        {
            // force pulls even with no pending edit and with DataSourceUpdateMode Never, then
            // reformats the target.
            PullData(true, true);
        }

        /// <summary>
        /// Does nothing until an element is set. It assigns the data source and gets its binding
        /// manager from the element's BindingContext by source and binding path. A source
        /// implementing ISupportInitializeNotification that is still initializing gets a null
        /// manager for now, and DataSource_Initialized calls BindTo again when it finishes.
        /// </summary>
        public void BindTo(object dataSource)
        {
            if (m_element != null)
            {
                this.BindToObject.DataSource = dataSource;
                if (dataSource != null && m_element.BindingContext != null && this.IsDataSourceInitialized())
                {
                    BindingManagerBase bmb = m_element.BindingContext[this.BindToObject.DataSource, BindToObject.BindingMemberInfo.BindingPath];
                    this.SetListManager(bmb);
                }
                else
                {
                    this.SetListManager(null);
                }
            }
        }

        /// <summary>
        /// Once true it stays true, so later BindTo calls skip the initialization check.
        /// </summary>
        bool dataSourceInitialized = false;
        /// <summary>
        /// Prevents subscribing to Initialized more than once while waiting.
        /// </summary>
        bool waitingOnDataSource = false;

        bool IsDataSourceInitialized()
        {
            if (dataSourceInitialized)
                return true;
            // Sources that do not implement ISupportInitializeNotification count as initialized.
            ISupportInitializeNotification isin = BindToObject != null ? BindToObject.DataSource as ISupportInitializeNotification : null;
            if (isin == null || isin.IsInitialized)
            {
                dataSourceInitialized = true;
                return true;
            }
            if (!waitingOnDataSource)
            {
                isin.Initialized += new EventHandler(DataSource_Initialized);
                waitingOnDataSource = true;
            }
            return false;
        }

        /// <summary>
        /// Unsubscribes, where a new delegate for the same method removes the earlier one, and
        /// rebinds to the source that is now initialized.
        /// </summary>
        void DataSource_Initialized(object sender, EventArgs e)
        {
            ISupportInitializeNotification isin = BindToObject != null ? BindToObject.DataSource as ISupportInitializeNotification : null;
            if (isin != null)
                isin.Initialized -= new EventHandler(DataSource_Initialized);
            waitingOnDataSource = false;
            dataSourceInitialized = true;
            BindTo(isin);
        }


        #region Serialization
        /// <summary>
        /// Writes one element carrying only the non-default settings as attributes, and nothing at
        /// all when PropertyName is null; converter, culture and null values are not written.
        /// </summary>
        public void WriteXml(UIWriter writer, string name)
        {
            if (m_propertyName != null)
            {
                writer.WriteStartElement(name);
                writer.WriteAttributeString("PropertyName", m_propertyName);
                if (m_dataMember != null)
                {
                    writer.WriteAttributeString("DataMember", m_dataMember);
                }
                if (m_formattingEnabled != false)
                {
                    writer.WriteAttributeString("FormattingEnabled", m_formattingEnabled.ToString());
                }
                if (m_formatString != string.Empty)
                {
                    writer.WriteAttributeString("FormatString", m_formatString);
                }
                // Compared with the current shared default, so an equal setting is omitted and,
                // when read back, takes whatever default is in effect at that time.
                if (m_dataSourceUpdateMode != DefaultDataSourceUpdateMode)
                {
                    writer.WriteAttributeString("DataSourceUpdateMode", m_dataSourceUpdateMode.ToString());
                }
                if (m_controlUpdateMode != ControlUpdateMode.OnPropertyChanged)
                {
                    writer.WriteAttributeString("ControlUpdateMode", m_controlUpdateMode.ToString());
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads attributes in any order and ignores unknown ones; enum names match regardless of
        /// case, and an invalid boolean or enum name throws from Convert or Enum.Parse.
        /// </summary>
        public void ReadXml(UIReader reader)
        {
            while (reader.MoveToNextAttribute())
            {
                switch (reader.Name)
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
                        m_dataSourceUpdateMode = (DataSourceUpdateMode)(Enum.Parse(typeof(DataSourceUpdateMode), reader.Value, true));
                        break;
                    case "ControlUpdateMode":
                        m_controlUpdateMode = (ControlUpdateMode)(Enum.Parse(typeof(ControlUpdateMode), reader.Value, true));
                        break;
                }
            }
        }

        #endregion
    }
}
