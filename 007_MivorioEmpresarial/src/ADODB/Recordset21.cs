/*
 * Extends Recordset20 and again hides Fields with an identical declaration; _Recordset builds
 * directly on this level.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace ADODB
{
    [ComImport]
    [DefaultMember("Fields")]
    [Guid("00000555-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Recordset21 : Recordset20
    {
        [DispId(0)]
        new Fields Fields
        {
            // Kept identical to the base declarations so every level returns the same marshaled
            // Fields.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ADODB.FieldsToInternalFieldsMarshaler")]
            get;
        }
    }
}
