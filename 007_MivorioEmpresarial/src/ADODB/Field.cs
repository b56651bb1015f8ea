/*
 * COM view of one recordset column, with a Name and a read/write Value, both bound by DispId, and
 * Value as the default member; it extends Field20 and redeclares Value with the same DispId and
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
    [Guid("00000569-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("Value")]
    [TypeIdentifier]
    public interface Field : Field20
    {
        [DispId(1100)]
        string Name
        {
            // The name arrives as a BSTR; the class compares it with the MD5 column name to decide
            // whether a column is hashed.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1100)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0)]
        object Value
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            // Setting Value only changes the current row; Update must follow to store it, as the
            // class does.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
