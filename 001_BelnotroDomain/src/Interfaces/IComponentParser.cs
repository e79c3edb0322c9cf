using System;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Component Parser Interface
    /// </summary>
    public interface IComponentParser
    {
        /// <summary>
        /// Get the swfName and classPath for a specific component
        /// </summary>
        /// <param name="id">Component id</param>
        /// <param name="swfName">Swf Name</param>
        /// <param name="classPath">Class Path</param>
        void GetComponentProperties(Guid id, out string swfName, out string classPath);

        /// <summary>
        /// Get the swfName and classPath for a specific effect
        /// </summary>
        /// <param name="id">Effect Id</param>
        /// <param name="swfName">Swf Name</param>
        /// <param name="classPath">Class Path</param>
        void GetEffectProperties(Guid id, out string swfName, out string classPath);
    }
}
