/*
 * Recordset level over Recordset15 that hides Fields with new, keeping the same DispId and
 * marshaler, so a call through this interface binds to its own declaration.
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
    [Guid("0000054F-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Recordset20 : Recordset15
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
}
