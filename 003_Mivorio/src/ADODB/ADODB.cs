/*
 * Declares COM interop types that mirror the ADO object model, so managed code can call a native
 * ADO connection and recordset. There are two interface chains, Connection15 to _Connection and
 * Recordset15 to Recordset20 to Recordset21 to _Recordset, plus Field and Field20, and each level
 * redeclares inherited members with `new`. Every member is tagged with a DispId, and its
 * InternalCall accessor has no managed body, so calls are forwarded to the COM object.
 * _Connection.Execute returns a Recordset, and a _Recordset is opened, walked with EOF and
 * MoveNext, read through Fields, then closed.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
	[Guid("0000051B-0000-0010-8000-00AA006D2EA4")]
	public enum CursorTypeEnum
	{
		/// <summary>
		/// Because this member is -1, the rest count up from 0: forward-only 0, keyset 1, dynamic
		/// 2, static 3.
		/// </summary>
		adOpenUnspecified = -1,
		adOpenForwardOnly,
		adOpenKeyset,
		adOpenDynamic,
		adOpenStatic
	}

	/// <summary>
	/// COM interface; the Guid and DispId attributes must match the ADO type library
	/// exactly, or late-bound calls will fail at runtime.
	/// </summary>
	[ComImport]
	[DefaultMember("Value")]
	[Guid("00000569-0000-0010-8000-00AA006D2EA4")]
	public interface Field : Field20
	{
		[DispId(1100)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1100)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Hides Field20.Value but keeps DispId 0, the default member, so a late-bound read or
		/// write with no member name still reaches Value.
		/// </summary>
		[DispId(0)]
		new object Value
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	[ComImport]
	[DefaultMember("Value")]
	[Guid("0000054C-0000-0010-8000-00AA006D2EA4")]
	public interface Field20 : _ADO
	{
		[DispId(0)]
		object Value
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	[Guid("0000051D-0000-0010-8000-00AA006D2EA4")]
	public enum LockTypeEnum
	{
		/// <summary>
		/// ReadOnly is set to 1 explicitly, so no member is 0: pessimistic is 2, optimistic 3 and
		/// batch optimistic 4.
		/// </summary>
		adLockUnspecified = -1,
		adLockReadOnly = 1,
		adLockPessimistic,
		adLockOptimistic,
		adLockBatchOptimistic
	}

	[ComImport]
	[DefaultMember("ConnectionString")]
	[Guid("00000515-0000-0010-8000-00AA006D2EA4")]
	public interface Connection15 : _ADO
	{
		[DispId(0)]
		string ConnectionString
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}

	[ComImport]
	[Guid("0000050E-0000-0010-8000-00AA006D2EA4")]
	[DefaultMember("Fields")]
	public interface Recordset15 : _ADO
	{
		[DispId(0)]
		Fields Fields
		{
			// The getter's return is converted by a custom marshaler that is named only by a
			// string, so the type is resolved by that name when the getter is called.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ADODB.FieldsToInternalFieldsMarshaler")]
			get;
		}
	}

	[ComImport]
	[Guid("0000054F-0000-0010-8000-00AA006D2EA4")]
	[DefaultMember("Fields")]
	public interface Recordset20 : Recordset15
	{
		/// <summary>
		/// Each level repeats Fields with the same DispId 0 and the same marshaler, so the getter
		/// behaves alike through any interface in the chain.
		/// </summary>
		[DispId(0)]
		new Fields Fields
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ADODB.FieldsToInternalFieldsMarshaler")]
			get;
		}
	}

	[ComImport]
	[Guid("00000555-0000-0010-8000-00AA006D2EA4")]
	[DefaultMember("Fields")]
	public interface Recordset21 : Recordset20
	{
		[DispId(0)]
		new Fields Fields
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ADODB.FieldsToInternalFieldsMarshaler")]
			get;
		}
	}

	[DefaultMember("ConnectionString")]
	[ComImport]
	[Guid("00000550-0000-0010-8000-00AA006D2EA4")]
	public interface _Connection : Connection15
	{
		[DispId(0)]
		new string ConnectionString
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// RecordsAffected is an optional out VARIANT, and Options defaults to -1, which is passed
		/// through unchanged.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Recordset Execute([In][MarshalAs(UnmanagedType.BStr)] string CommandText, [Optional][MarshalAs(UnmanagedType.Struct)] out object RecordsAffected, [In] int Options = -1);
	}

	[ComImport]
	[Guid("00000556-0000-0010-8000-00AA006D2EA4")]
	[DefaultMember("Fields")]
	public interface _Recordset : Recordset21
	{
		/// <summary>
		/// Reading loops check EOF before touching Fields and call MoveNext after each record.
		/// </summary>
		[DispId(1006)]
		bool EOF
		{
			[DispId(1006)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(0)]
		new Fields Fields
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ADODB.FieldsToInternalFieldsMarshaler")]
			get;
		}

		/// <summary>
		/// ADO reports -1 here when the cursor type cannot give a count.
		/// </summary>
		[DispId(1010)]
		int RecordCount
		{
			[DispId(1010)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1014)]
		void Close();

		[DispId(1018)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void MoveNext();

		/// <summary>
		/// Source and ActiveConnection are optional VARIANTs; cursor and lock default to their -1
		/// unspecified members.
		/// </summary>
		[DispId(1022)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Open([In][Optional][MarshalAs(UnmanagedType.Struct)] object Source, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ActiveConnection, [In] CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, [In] LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, [In] int Options = -1);

		/// <summary>
		/// Both arguments are optional VARIANTs, so calling it with neither saves the pending edits
		/// of the current record.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1025)]
		void Update([In][Optional][MarshalAs(UnmanagedType.Struct)] object Fields, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Values);
	}
}
