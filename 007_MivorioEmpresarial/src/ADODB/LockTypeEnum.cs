/*
 * Lock modes for Open; no member has the value 0, so default(LockTypeEnum) names no mode.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.Versioning;

namespace ADODB
{
    [Guid("0000051D-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("ef53050b-882e-4776-b643-eda472e8e3f2", "ADODB.LockTypeEnum")]
    public enum LockTypeEnum
    {
        adLockUnspecified = -1,
        /// <summary>
        /// Used by the static check, which only reads; the writing path opens with
        /// adLockPessimistic.
        /// </summary>
        adLockReadOnly = 1,
        adLockPessimistic = 2,
        adLockOptimistic = 3,
        adLockBatchOptimistic = 4,
    }
}
