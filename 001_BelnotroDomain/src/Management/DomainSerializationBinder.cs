using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Lets the BinaryFormatter build only the types that component, effect, page transition and
    /// model files hold: the domain's own types, Guid, Version, and lists of these or of strings.
    /// Any other type in the data throws a SerializationException before it is built.
    /// </summary>
    public sealed class DomainSerializationBinder : SerializationBinder
    {
        public override Type BindToType(String assemblyName, String typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("The type " + typeName + " is not allowed in this file.");
            }
            return type;
        }

        private static Boolean IsAllowed(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsAllowed(type.GetGenericArguments()[0]);
            }
            return type.Assembly == typeof(Component).Assembly || type == typeof(Guid) || type == typeof(Version) || type == typeof(String);
        }
    }
}
