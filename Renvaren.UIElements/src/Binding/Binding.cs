/*
 * Gives element bindings read and write access to data items through a binding manager.
 * BindingHelper reads members of BindingManagerBase types by reflection, caching what it finds per
 * type and member name. It also walks dotted property paths and searches a CurrencyManager's list
 * for a value. BindToObject links an ElementBinding owner to a manager: SetBindingManagerBase
 * swaps the manager and calls CheckBinding. CheckBinding resolves the field descriptor once the
 * data source reports itself initialized, and for non-CurrencyManager managers it hooks value
 * changes on the current item. GetValue and SetValue then go through that descriptor and refresh
 * the IDataErrorInfo text.
 */
namespace Renvaren.UIElements.Binding
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Reflection;

	/// <summary>
	/// @exclude
	/// </summary>
	static class BindingHelper
	{
		// Define a hashtable to hold the bindings registered.
		private static Hashtable m_membersInfo = new Hashtable();

		/// <summary>
		/// Finds a property (bProperty true) or a method by name on the runtime type of bmb,
		/// including non-public instance members. A hit is cached under type and name, so later
		/// calls skip reflection. A miss is not cached, so it is searched again on every call and
		/// returns null.
		/// </summary>
		private static MemberInfo GetMemberInfo(BindingManagerBase bmb, 
			string memberName, bool bProperty)
		{
			Type type = bmb.GetType();
			Hashtable membersForType = m_membersInfo[type] as Hashtable;
			if (membersForType == null)
			{
				membersForType = new Hashtable();
				m_membersInfo[type] = membersForType;
			}

			// Search for a previously used member (method or property)
			MemberInfo memInfo = null;
			if (membersForType != null)
			{
				memInfo = membersForType[memberName] as MemberInfo;
				if (memInfo == null)
				{
					// The member hasn't been accessed yet on this BindingManagerBase-derived type, so
					// use reflection to get it and store it.
					if (bProperty)
					{
						memInfo = type.GetProperty(memberName, BindingFlags.Public | 
							BindingFlags.Instance | BindingFlags.NonPublic);
					}
					else
					{
						memInfo = type.GetMethod(memberName, 
							BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
					}
					// If we have successfully found the member, cache it for future use.
					if (memInfo != null)
					{
						membersForType[memberName] = memInfo;
					}
				}
			}

			// Return nothing if we didn't find anything.
			return memInfo;
		}

		/// <summary>
		/// Reads a DataSource property of the manager's runtime type through reflection, which can
		/// reach non-public members; returns null for a null manager or when the type has no such
		/// property.
		/// </summary>
		public static object DataSource(BindingManagerBase bmb)
		{
			if (bmb != null)
			{
				PropertyInfo propInfo = GetMemberInfo(bmb, "DataSource", true) as PropertyInfo;
				if (propInfo != null)
					return propInfo.GetValue(bmb, null);
			}
			return null;
		}

		/// <summary>
		/// Same reflective read as DataSource, for a BindType property cast to Type.
		/// </summary>
		public static Type BindType(BindingManagerBase bmb)
		{
			if (bmb != null)
			{
				PropertyInfo propInfo = GetMemberInfo(bmb, "BindType", true) as PropertyInfo;
				if (propInfo != null)
					return (Type)propInfo.GetValue(bmb, null);
			}
			return null;
		}

		/// <summary>
		/// @exclude
		/// </summary>
		public static object GetPropertyValue(BindingManagerBase bindingManager, string dataMember, object o)
		{
			if (o == null || string.IsNullOrEmpty(dataMember))
			{
				return null;
			}

			string[] dataPath = dataMember.Split(new char[] { '.' });

			return GetPropertyValue(bindingManager, dataPath, o);
		}
		/// <summary>
		/// @exclude
		/// </summary>
		public static object GetPropertyValue(BindingManagerBase bindingManager, string[] propertyPath, object o)
		{
			// A one-segment path is tried first against the manager's item properties; if that
			// fails, it falls through to the per-object walk below.
			if (propertyPath.Length == 1 && bindingManager != null)
			{
				PropertyDescriptor descriptor = bindingManager.GetItemProperties().Find(propertyPath[0], true);
				if (descriptor != null)
				{
					return descriptor.GetValue(o);
				}
			}
			// Each segment is looked up case-insensitively on the value produced by the previous
			// one, so {"A","B"} reads o.A and then o.A.B. A null along the way, or a missing
			// property, ends the walk with null.
			for (int i = 0; i < propertyPath.Length; i++)
			{
				if (!(o == null))
				{
					PropertyDescriptor descriptor = TypeDescriptor.GetProperties(o).Find(propertyPath[i], true);
					if (descriptor != null)
					{
						o = descriptor.GetValue(o);
						continue;
					}
				}
				return null;
			}
			return o;
		}
		/// <summary>
		/// @exclude
		/// </summary>
		public static int FindPropertyValue(CurrencyManager bindingManager, string propName, object value)
		{
			if (value != null && bindingManager != null)
			{
				if (string.IsNullOrEmpty(propName))
				{
					// With no property name, whole items are compared with value.
					IList innerList = bindingManager.List;
					if (innerList != null)
					{
						int i = 0;
						foreach (object o in innerList)
						{
							if (value.Equals(o))
							{
								return i;
							}
							i++;
						}
					}
				}
				else
				{
					PropertyDescriptor descriptor = bindingManager.GetItemProperties().Find(propName, true);
					if (descriptor != null)
					{
						if ((bindingManager.List is IBindingList) && ((IBindingList)bindingManager.List).SupportsSearching)
						{
							// The list's own search is used when it offers one; IBindingList.Find
							// reports no match as -1.
							return ((IBindingList)bindingManager.List).Find(descriptor, value);
						}
						for (int j = 0; j < bindingManager.List.Count; j++)
						{
							object crtVal = descriptor.GetValue(bindingManager.List[j]);
							if (value.Equals(crtVal))
							{
								return j;
							}
						}
					}
					else
					{
						// The name is not a direct item property, so it is treated as a dotted
						// path; "Order.Id" reads item.Order.Id for each row.
						string[] propNamesParts = propName.Split(new char[] { '.' });
						IList dataList = bindingManager.List;
						for (int j = 0; j < dataList.Count; j++)
						{
							object crtVal = GetPropertyValue(bindingManager, propNamesParts, dataList[j]);
							if (value.Equals(crtVal))
							{
								return j;
							}
						}
					}
				}
			}
			return -1;
		}
	}

	/// <summary>
	/// Per-binding state: the manager, the resolved descriptor for the bound field, the data
	/// source's initialization status and the last data error text.
	/// </summary>
	class BindToObject
	{
		private BindingManagerBase bindingManager;
		private BindingMemberInfo dataMember;
		private object dataSource;
		private bool dataSourceInitialized;
		private PropertyDescriptor fieldInfo;
		private ElementBinding owner;
		/// <summary>
		/// Ensures the Initialized event is subscribed at most once while the source is still
		/// initializing.
		/// </summary>
		private bool waitingOnDataSource;
		private string errorText = string.Empty;

		internal BindToObject(ElementBinding owner, string dataMember)
		{
			this.owner = owner;
			this.dataMember = new BindingMemberInfo(dataMember);
		}

		/// <summary>
		/// Runs when the data source finishes initializing: unsubscribes itself, records the state
		/// and re-runs CheckBinding so the descriptor can now be resolved.
		/// </summary>
		private void DataSource_Initialized(object sender, EventArgs e)
		{
			ISupportInitializeNotification lData = dataSource as ISupportInitializeNotification;
			if (lData != null)
			{
				lData.Initialized -= new EventHandler(this.DataSource_Initialized);
			}
			this.waitingOnDataSource = false;
			this.dataSourceInitialized = true;
			this.CheckBinding();
		}

		/// <summary>
		/// Without a field descriptor it takes the object-level Error; otherwise it takes the
		/// per-field error by descriptor name; null becomes empty.
		/// </summary>
		private string GetErrorText(object value)
		{
			IDataErrorInfo lModel = value as IDataErrorInfo;
			string lRes = string.Empty;
			if (lModel != null)
			{
				if (fieldInfo == null)
				{
					lRes = lModel.Error;
				}
				else
				{
					lRes = lModel[fieldInfo.Name];
				}
			}
			return lRes ?? string.Empty;
		}		

		/// <summary>
		/// Expects a manager to be set, as Current is read without a null check. The error text
		/// comes from the current item before the field is read. With no resolved descriptor the
		/// whole current item is returned.
		/// </summary>
		internal object GetValue()
		{
			object lOwner = bindingManager.Current;

			errorText = GetErrorText(lOwner);
			if (fieldInfo != null)
			{
				lOwner = fieldInfo.GetValue(lOwner);
			}
			return lOwner;
		}

		internal void CheckBinding()
		{
			// Unhooks the previous descriptor from the current item before re-resolving, so an old
			// handler does not stay attached next to the new one.
			if (this.owner.BindingManagerBase != null && this.FieldInfo != null && 
				!this.owner.BindingManagerBase.IsBindingSuspended && !(this.owner.BindingManagerBase is CurrencyManager))
			{
				this.FieldInfo.RemoveValueChanged(this.owner.BindingManagerBase.Current, new EventHandler(this.PropValueChanged));
			}
			// IsDataSourceInitialized is tested last, so the Initialized subscription happens only
			// once owner, manager and element are all present.
			if (((this.owner != null) && (this.owner.BindingManagerBase != null)) && (this.owner.BindableElement != null) && this.IsDataSourceInitialized)
			{
				// BindingField is the last segment of the member, e.g. "Amount" for
				// "Orders.Amount".
				string name = this.dataMember.BindingField;
				// Lookup order: the owner's custom descriptor callback if set, then the current
				// item's own properties, then the manager's item properties.
				if (owner.GetCustomPropertyDescriptor != null)
				{
					fieldInfo = owner.GetCustomPropertyDescriptor(name);
				}
				else
				{
					// Position is -1 when there is no current item, so Current is read only when
					// one exists.
					if (!this.owner.BindingManagerBase.IsBindingSuspended && (this.owner.BindingManagerBase.Position >= 0))
					{
						this.fieldInfo = TypeDescriptor.GetProperties(this.owner.BindingManagerBase.Current).Find(name, true);
					}
					if (this.fieldInfo == null)
					{
						this.fieldInfo = this.owner.BindingManagerBase.GetItemProperties().Find(name, true);
					}
				}
				// An empty name binds to the whole item and is never reported; otherwise an
				// unresolved field either throws or is traced, depending on
				// ElementBinding.ThrowExceptionOnInvalidBinding.
				if (BindingHelper.DataSource(this.owner.BindingManagerBase) != null && this.FieldInfo == null && name.Length > 0)
				{
					if (ElementBinding.ThrowExceptionOnInvalidBinding)
					{
						throw new ArgumentException(string.Format("Cannot bind to the property or column {0} on the DataSource.", name));
					}
					Trace.WriteLine(string.Format("UIElements->ElementBinding: Cannot bind to the property or column {0} on the DataSource.", name));
				}
				if ((this.FieldInfo != null) && !this.owner.BindingManagerBase.IsBindingSuspended && !(this.owner.BindingManagerBase is CurrencyManager))
				{
					this.FieldInfo.AddValueChanged(this.owner.BindingManagerBase.Current, new EventHandler(this.PropValueChanged));
					return;
				}
			}
			else
			{
				// Any failed precondition leaves no descriptor, so GetValue then returns the whole
				// current item.
				this.fieldInfo = null;
			}
		}

		/// <summary>
		/// Forwards a property change on the current item to the owner as a current-item change,
		/// passing the changed item as sender.
		/// </summary>
		private void PropValueChanged(object sender, EventArgs e)
		{
			if (this.owner != null)
			{
				this.owner.BindingManagerCurrentItemChanged(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Does nothing for the same manager instance; otherwise it unhooks from the old manager's
		/// current item, switches managers and re-resolves through CheckBinding.
		/// </summary>
		internal void SetBindingManagerBase(BindingManagerBase lManager)
		{
			if (!object.ReferenceEquals(this.bindingManager, lManager))
			{
				if ((this.bindingManager != null) && (this.fieldInfo != null) && !this.bindingManager.IsBindingSuspended && !(this.bindingManager is CurrencyManager))
				{
					this.fieldInfo.RemoveValueChanged(this.bindingManager.Current, new EventHandler(this.PropValueChanged));
					this.fieldInfo = null;
				}
				this.bindingManager = lManager;
				this.CheckBinding();
			}
		}

		/// <summary>
		/// With a descriptor, BeginEdit is called on an IEditableObject item even when the property
		/// is read-only, and the write is then skipped. Without a descriptor, a CurrencyManager has
		/// the whole item at Position replaced. In any other case currentItem stays null, so the
		/// error text becomes empty.
		/// </summary>
		internal void SetValue(object value)
		{
			object currentItem = null;
			if (this.fieldInfo != null)
			{
				currentItem = this.bindingManager.Current;
				if (currentItem is IEditableObject)
				{
					((IEditableObject)currentItem).BeginEdit();
				}
				if (!this.fieldInfo.IsReadOnly)
				{
					this.fieldInfo.SetValue(currentItem, value);
				}
			}
			else
			{
				CurrencyManager currencyManager = this.bindingManager as CurrencyManager;
				if (currencyManager != null)
				{
					currencyManager.List[currencyManager.Position] = value;
					currentItem = value;
				}
			}

			this.errorText = GetErrorText(currentItem);
		}

		internal BindingManagerBase BindingManagerBase
		{
			get
			{
				return this.bindingManager;
			}
		}

		internal BindingMemberInfo BindingMemberInfo
		{
			get
			{
				return this.dataMember;
			}
		}

		/// <summary>
		/// An empty binding field yields the manager's bound type, unwrapped for arrays (Customer[]
		/// gives Customer); otherwise it yields the descriptor's property type, or null when the
		/// field is unresolved.
		/// </summary>
		internal Type BindToType
		{
			get
			{
				if (this.dataMember.BindingField.Length == 0)
				{
					Type listType = BindingHelper.BindType(this.bindingManager);
					if (typeof(Array).IsAssignableFrom(listType))
					{
						listType = listType.GetElementType();
					}
					return listType;
				}
				if (this.fieldInfo != null)
				{
					return this.fieldInfo.PropertyType;
				}
				return null;
			}
		}

		internal string DataErrorText
		{
			get
			{
				return this.errorText;
			}
		}

		internal object DataSource
		{
			get
			{
				return this.dataSource;
			}
			set
			{
				if (this.dataSource != value)
				{
					this.dataSource = value;
				}
			}
		}

		internal PropertyDescriptor FieldInfo
		{
			get
			{
				return this.fieldInfo;
			}
		}

		/// <summary>
		/// Reading this can subscribe to Initialized. Sources that do not implement
		/// ISupportInitializeNotification count as initialized, and once true the result is cached.
		/// </summary>
		private bool IsDataSourceInitialized
		{
			get
			{
				if (this.dataSourceInitialized)
				{
					return true;
				}
				ISupportInitializeNotification dataSource = this.dataSource as ISupportInitializeNotification;
				if ((dataSource == null) || dataSource.IsInitialized)
				{
					this.dataSourceInitialized = true;
					return true;
				}
				if (!this.waitingOnDataSource)
				{
					dataSource.Initialized += new EventHandler(this.DataSource_Initialized);
					this.waitingOnDataSource = true;
				}
				return false;
			}
		}

	}
}
