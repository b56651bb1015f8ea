/*
 * Lowest recordset interface level here, exposing only Fields as its default member; its getter
 * converts the returned COM object through the named custom marshaler instead of plain interface
 * marshaling.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.Versioning;

namespace ADODB
{
    [ComImport]
    [DefaultMember("Fields")]
    [Guid("0000050E-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Recordset15 : _ADO
    {
        [DispId(0)]
        Fields Fields
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ADODB.FieldsToInternalFieldsMarshaler")]
            get;
        }
    }
}
