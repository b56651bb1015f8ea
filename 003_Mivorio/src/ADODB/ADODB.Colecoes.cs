// The ADO (Microsoft ActiveX Data Objects) COM types that ADODB.cs refers to and no file holds: the
// base interface, the Fields collection and the creatable Connection and Recordset. They talk to the
// ADO COM library of Windows, which these machines lack, so creating one works on Windows only.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
	[ComImport]
	[Guid("00000534-0000-0010-8000-00AA006D2EA4")]
	public interface _ADO
	{
	}

	[ComImport]
	[Guid("00000512-0000-0010-8000-00AA006D2EA4")]
	public interface _Collection : IEnumerable
	{
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new IEnumerator GetEnumerator();
	}

	[ComImport]
	[Guid("00000564-0000-0010-8000-00AA006D2EA4")]
	public interface Fields : _Collection
	{
		[DispId(0)]
		Field this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("00000550-0000-0010-8000-00AA006D2EA4")]
	[CoClass(typeof(ConnectionClass))]
	public interface Connection : _Connection
	{
	}

	[ComImport]
	[Guid("00000514-0000-0010-8000-00AA006D2EA4")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ConnectionClass
	{
	}

	[ComImport]
	[Guid("00000556-0000-0010-8000-00AA006D2EA4")]
	[CoClass(typeof(RecordsetClass))]
	public interface Recordset : _Recordset
	{
	}

	[ComImport]
	[Guid("00000535-0000-0010-8000-00AA006D2EA4")]
	[ClassInterface(ClassInterfaceType.None)]
	public class RecordsetClass
	{
	}
}
