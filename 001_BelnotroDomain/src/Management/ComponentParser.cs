using System;
using Belnotro.Domain.Interfaces;
using FenriVel.Domain.Framework.Model.Domain.Model;
using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Management
{
  /// <summary>
  /// Parses the components and effects.
  /// </summary>
  public sealed class ComponentParser : IComponentParser
  {
      private IComponentManager _manager;

     public ComponentParser(IComponentManager manager)
     {
         _manager = manager;
     }
      /// <summary>
      /// Gets the component properties.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="swfName">Name of the SWF.</param>
      /// <param name="classPath">The class path.</param>
     public void GetComponentProperties(Guid id, out string swfName, out string classPath)
     {
         // The SWF name is read through the component's SWF record, so a component without one
         // fails here before either out value is usable.
         Component comp = _manager.GetComponent(id);
         swfName = comp.ComponentSWF.Name;
         classPath = comp.ClassPath;
     }
      /// <summary>
      /// Gets the effect properties.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="swfName">Name of the SWF.</param>
      /// <param name="classPath">The class path.</param>
     public void GetEffectProperties(Guid id, out string swfName, out string classPath)
     {
         // Same lookup as for components, but against effects; the effect must carry an SWF record
         // for the name to be read.
         Effect effect = _manager.GetEffect(id);
         swfName = effect.EffectSWF.Name;
         classPath = effect.ClassPath;
     }
  }
}
