// Stands in for the vendor's cloud service: makes its hosts honour the [ServiceKnownType] types of
// each operation (Model, Story, ... in place of Item) on Mono, whose message formatter drops them
// for operations that have a synchronous method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// The data contract serializer of one operation, built with the operation's known types added
    /// to those the formatter passes.
    /// </summary>
    internal class OperationKnownTypesBehavior : DataContractSerializerOperationBehavior
    {
        private readonly OperationDescription m_operation;

        private OperationKnownTypesBehavior(OperationDescription operation)
            : base(operation)
        {
            m_operation = operation;
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, Merge(knownTypes));
        }

        public override XmlObjectSerializer CreateSerializer(Type type, System.Xml.XmlDictionaryString name, System.Xml.XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, Merge(knownTypes));
        }

        private IEnumerable<Type> Merge(IList<Type> knownTypes)
        {
            return (knownTypes ?? Enumerable.Empty<Type>()).Concat(m_operation.KnownTypes).Distinct().ToList();
        }

        /// <summary>
        /// Puts the behavior on every operation of the endpoint's contract that has known types.
        /// </summary>
        internal static void Apply(ServiceEndpoint endpoint)
        {
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                if (operation.KnownTypes.Count == 0)
                {
                    continue;
                }
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new OperationKnownTypesBehavior(operation));
            }
        }
    }
}
