/*
 * Column collection of a recordset, read through its default indexer; the class both enumerates it
 * with Cast<Field> and looks up single columns by name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.Versioning;

namespace ADODB
{
    [ComImport]
    [Guid("00000564-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Fields : Fields20
    {
        [DispId(0)]
        Field this[[In][MarshalAs(UnmanagedType.Struct)]object Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
