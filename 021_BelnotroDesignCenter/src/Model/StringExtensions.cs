namespace Belnotro.DesignCenter.Model
{
    /// <summary>
    /// The null-or-empty tests FPComponentBase writes as calls on the control's attribute values.
    /// </summary>
    internal static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
