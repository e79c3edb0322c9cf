/*
 * Null-to-empty string helper used by Fault's getters and constructor.
 */
using System;

namespace Belnotro {
    static class Mask {
        internal static String NullString(String s) { return s ?? String.Empty; }
    }
}
