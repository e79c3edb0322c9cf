/*
 * Formats a message and builds an exception of type X from it through reflection, with an inner
 * exception in the second overload.
 */
namespace Belnotro.AppCloud
{
    using System;

    internal static class Helper
    {
        internal static X BuildException<X>(string format, params object[] args)
        {
            var message = string.Format(format, args);
            // X needs a public constructor taking one string, or this call throws at run time.
            return (X)Activator.CreateInstance(typeof(X), message);
        }

        internal static X BuildException<X>(Exception innerException, string format, params object[] args)
        {
            var message = string.Format(format, args);
            return (X)Activator.CreateInstance(typeof(X), message, innerException);
        }
    }
}
