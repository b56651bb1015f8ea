/*
 * Recordset interface the class drives: Open runs a query, EOF and MoveNext walk the rows, Fields
 * reads and edits the current row, Update stores edits, and Close releases the result so it can be
 * opened again.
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
    [Guid("00000556-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface _Recordset : Recordset21
    {
        [DispId(1006)]
        bool EOF
        {
            // True once the cursor is past the last row; an empty result is at EOF right after
            // Open, so the class loops never run.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1006)]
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1014)]
        void Close();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1018)]
        void MoveNext();

        /// <summary>
        /// CursorType and LockType default to the Unspecified members and Options to -1; the class
        /// passes SQL text and a Connection as the two VARIANT arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1022)]
        void Open([In][Optional][MarshalAs(UnmanagedType.Struct)] object Source, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ActiveConnection, [In] CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, [In] LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, [In] int Options = -1);

        /// <summary>
        /// With both arguments omitted, as the class calls it, Update commits the pending changes
        /// of the current row.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1025)]
        void Update([In][Optional][MarshalAs(UnmanagedType.Struct)] object Fields, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Values);
    }
}
