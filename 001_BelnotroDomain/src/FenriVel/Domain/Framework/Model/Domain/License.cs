using System;

namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    /// <summary>
    /// Do not creatively name classes if they are not creative classes.
    /// </summary>
    [Serializable]
    public class License
    {
    }
}
