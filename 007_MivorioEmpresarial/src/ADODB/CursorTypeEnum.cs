/*
 * Cursor kinds for opening a recordset; each integer value crosses COM unchanged, so none may be
 * renumbered.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.Versioning;

namespace ADODB
{
    [Guid("0000051B-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("ef53050b-882e-4776-b643-eda472e8e3f2", "ADODB.CursorTypeEnum")]
    public enum CursorTypeEnum
    {
        /// <summary>
        /// Open's default CursorType; the class passes adOpenDynamic instead.
        /// </summary>
        adOpenUnspecified = -1,
        adOpenForwardOnly = 0,
        adOpenKeyset = 1,
        adOpenDynamic = 2,
        adOpenStatic = 3,
    }
}
