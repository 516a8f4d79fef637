/*
 * Maps one voucher row to a LINQ to SQL table and reports every edit so the data context can track
 * and submit changes. Each column setter does nothing for an equal value. Otherwise it raises
 * PropertyChanging, stores the field and raises PropertyChanged with the property name. The Orders
 * association and the Id_Orders key share state: assigning an order updates both sides of the link
 * and copies the order's key.
 */
namespace Brarovo.Front.Api.SoltaRel.Sql;
[global::System.Data.Linq.Mapping.TableAttribute()]
public class Vouchers : System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
{
	/// <summary>
	/// A single shared instance with an empty property name is sent for every PropertyChanging, so
	/// no arguments object is allocated per edit.
	/// </summary>
	private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(string.Empty);

	private int _Id;
	private int _Id_Orders;
	private System.Nullable<System.Guid> _PaymentItemId;
	private System.Nullable<System.Guid> _TransactionOrderId;
	private string _ResultCode;
	private string _CodeLine;
	private decimal _Value;
	private string _TipoBuno;
	private string _TransactionId;
	private string _Issuer;
	private string _IssuerDesc;
	/// <summary>
	/// Holds the related order. It starts unloaded and unassigned, which is what lets Id_Orders be
	/// set directly until an order is loaded or assigned.
	/// </summary>
	private global::System.Data.Linq.EntityRef<Orders> _Orders;

	public Vouchers()
	{
		this._Orders = default(global::System.Data.Linq.EntityRef<Orders>);
	}
	/// <summary>
	/// The database generates this key. AutoSync on insert reads the new value back into the entity
	/// after a successful insert, so it stays 0 until then.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=global::System.Data.Linq.Mapping.AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
	public int Id
	{
		get
		{
			return this._Id;
		}
		set
		{
			if ((this._Id != value))
			{
				this.SendPropertyChanging();
				this._Id = value;
				this.SendPropertyChanged("Id");
			}
		}
	}
	/// <summary>
	/// Mirrors Orders.Id; setting the Orders association overwrites it, and once the association is
	/// loaded or assigned the key can no longer be set on its own.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Name="id_Orders", Storage="_Id_Orders", DbType="Int NOT NULL")]
	public int Id_Orders
	{
		get
		{
			return this._Id_Orders;
		}
		set
		{
			if ((this._Id_Orders != value))
			{
				if (this._Orders.HasLoadedOrAssignedValue)
				{
					throw new global::System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
				}
				this.SendPropertyChanging();
				this._Id_Orders = value;
				this.SendPropertyChanged("Id_Orders");
			}
		}
	}
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PaymentItemId", DbType="UniqueIdentifier")]
	public System.Nullable<System.Guid> PaymentItemId
	{
		get
		{
			return this._PaymentItemId;
		}
		set
		{
			if ((this._PaymentItemId != value))
			{
				this.SendPropertyChanging();
				this._PaymentItemId = value;
				this.SendPropertyChanged("PaymentItemId");
			}
		}
	}
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionOrderId", DbType="UniqueIdentifier")]
	public System.Nullable<System.Guid> TransactionOrderId
	{
		get
		{
			return this._TransactionOrderId;
		}
		set
		{
			if ((this._TransactionOrderId != value))
			{
				this.SendPropertyChanging();
				this._TransactionOrderId = value;
				this.SendPropertyChanged("TransactionOrderId");
			}
		}
	}
	/// <summary>
	/// NOT NULL string columns with CanBeNull false must hold a value when changes are submitted.
	/// Their lengths limit what the database accepts, for example 3 characters here and 60 for
	/// CodeLine and IssuerDesc.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResultCode", DbType="NVarChar(3) NOT NULL", CanBeNull=false)]
	public string ResultCode
	{
		get
		{
			return this._ResultCode;
		}
		set
		{
			if ((this._ResultCode != value))
			{
				this.SendPropertyChanging();
				this._ResultCode = value;
				this.SendPropertyChanged("ResultCode");
			}
		}
	}
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CodeLine", DbType="NVarChar(60) NOT NULL", CanBeNull=false)]
	public string CodeLine
	{
		get
		{
			return this._CodeLine;
		}
		set
		{
			if ((this._CodeLine != value))
			{
				this.SendPropertyChanging();
				this._CodeLine = value;
				this.SendPropertyChanged("CodeLine");
			}
		}
	}
	/// <summary>
	/// Stored with four decimal places in the database.
	/// </summary>
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Value", DbType="Decimal(29,4) NOT NULL")]
	public decimal Value
	{
		get
		{
			return this._Value;
		}
		set
		{
			if ((this._Value != value))
			{
				this.SendPropertyChanging();
				this._Value = value;
				this.SendPropertyChanged("Value");
			}
		}
	}
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoBuno", DbType="NVarChar(30) NOT NULL", CanBeNull=false)]
	public string TipoBuno
	{
		get
		{
			return this._TipoBuno;
		}
		set
		{
			if ((this._TipoBuno != value))
			{
				this.SendPropertyChanging();
				this._TipoBuno = value;
				this.SendPropertyChanged("TipoBuno");
			}
		}
	}
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TransactionId", DbType="NVarChar(30) NOT NULL", CanBeNull=false)]
	public string TransactionId
	{
		get
		{
			return this._TransactionId;
		}
		set
		{
			if ((this._TransactionId != value))
			{
				this.SendPropertyChanging();
				this._TransactionId = value;
				this.SendPropertyChanged("TransactionId");
			}
		}
	}
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Issuer", DbType="NVarChar(30) NOT NULL", CanBeNull=false)]
	public string Issuer
	{
		get
		{
			return this._Issuer;
		}
		set
		{
			if ((this._Issuer != value))
			{
				this.SendPropertyChanging();
				this._Issuer = value;
				this.SendPropertyChanged("Issuer");
			}
		}
	}
	[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IssuerDesc", DbType="NVarChar(60) NOT NULL", CanBeNull=false)]
	public string IssuerDesc
	{
		get
		{
			return this._IssuerDesc;
		}
		set
		{
			if ((this._IssuerDesc != value))
			{
				this.SendPropertyChanging();
				this._IssuerDesc = value;
				this.SendPropertyChanged("IssuerDesc");
			}
		}
	}
	/// <summary>
	/// DeleteOnNull means that setting Orders to null marks this voucher for deletion when changes
	/// are submitted, rather than leaving a row without an order.
	/// </summary>
	[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FK_Orders_Vouchers_01", Storage="_Orders", ThisKey="Id_Orders", OtherKey="Id", IsForeignKey=true, DeleteOnNull=true)]
	public Orders Orders
	{
		get
		{
			return this._Orders.Entity;
		}
		set
		{
			Orders previousValue = this._Orders.Entity;
			// Also runs when the value is unchanged but nothing has been loaded or assigned yet,
			// so a first assignment, even of null, marks the reference as assigned.
			if (((previousValue != value) 
						|| (this._Orders.HasLoadedOrAssignedValue == false)))
			{
				this.SendPropertyChanging();
				if ((previousValue != null))
				{
					// The reference is cleared before removing this voucher from the old order's
					// collection. If that removal sets Orders back on this voucher, the setter
					// then sees no previous value and does nothing.
					this._Orders.Entity = null;
					previousValue.Vouchers.Remove(this);
				}
				this._Orders.Entity = value;
				if ((value != null))
				{
					value.Vouchers.Add(this);
					// Keeps the foreign key in step with the association. Moving a voucher from
					// order 5 to order 9 removes it from order 5's Vouchers, adds it to order 9's,
					// and sets Id_Orders to 9. The field is written directly because the Id_Orders
					// setter would throw once an order is assigned.
					this._Id_Orders = value.Id;
				}
				else
				{
					// With no order, the key falls back to 0.
					this._Id_Orders = default(int);
				}
				this.SendPropertyChanged("Orders");
			}
		}
	}

	public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

	public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Raised before a field changes, so a listener such as the data context can record the
	/// entity's original state first.
	/// </summary>
	protected virtual void SendPropertyChanging()
	{
		if ((this.PropertyChanging != null))
		{
			this.PropertyChanging(this, emptyChangingEventArgs);
		}
	}

	/// <summary>
	/// Raised after a field has changed, with the name of the property that changed.
	/// </summary>
	protected virtual void SendPropertyChanged(string propertyName)
	{
		if ((this.PropertyChanged != null))
		{
			this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
	}
}
