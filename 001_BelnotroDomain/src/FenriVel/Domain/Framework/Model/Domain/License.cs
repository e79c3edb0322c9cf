using System;

namespace FenriVel.Domain.Framework.Model.Domain
{
    /// <summary>
    /// Do not creatively name classes if they are not creative classes.
    /// </summary>
    [Serializable]
    public class License
    {
    }
}
