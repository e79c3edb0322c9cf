/*
 * Assertion entry points marked Conditional("DEBUG"), so calls to them, argument expressions
 * included, vanish from builds without DEBUG defined.
 */
using System;
using System.Diagnostics;

#pragma warning disable 1591            // Missing XML comment for publicly visible type or member

namespace Belnotro
{
    static class Debug
    {
        [Conditional("DEBUG")]
        public static void Assert(bool condition) { }

        [Conditional("DEBUG")]
        public static void AssertStringNotEmpty(String s) { }
    }
}
