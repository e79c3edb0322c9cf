using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Licensing;
using Belnotro.AppCloud.Services;
using Xunit;

namespace Belnotro.AppCloud.Services.Tests
{
    public class ContractSerializationTests
    {
        /// <summary>
        /// The serializer knows only the declared type T and the given known types. If the runtime
        /// type is a subclass missing from them, WriteObject throws.
        /// </summary>
        private static T RoundTrip<T>(T value, IEnumerable<Type> knownTypes = null)
        {
            var serializer = new DataContractSerializer(typeof(T), knownTypes ?? Type.EmptyTypes);
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream is rewound so that ReadObject starts at the document WriteObject just
                // wrote, not at its end.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// What IHostResolutionService2.GetContractEndpoints returns, and ServiceManager reads to
        /// build each client's binding and address.
        /// </summary>
        [Fact]
        public void GetContractEndpointsResultRoundTrips()
        {
            // Two entries with different bindings, so the check covers list order and each field
            // per element, not just the first item.
            var endpoints = new List<EndpointRegistration>
            {
                new EndpointRegistration { EndpointUri = "http://127.0.0.1:8080/Licensing", BindingName = "basicHttpBinding", BindingConfiguration = "local" },
                new EndpointRegistration { EndpointUri = "net.tcp://127.0.0.1:8081/Licensing", BindingName = "netTcpBinding", BindingConfiguration = "tcp" },
            };

            var copy = RoundTrip(endpoints);

            Assert.Equal(2, copy.Count);
            Assert.Equal("http://127.0.0.1:8080/Licensing", copy[0].EndpointUri);
            Assert.Equal("basicHttpBinding", copy[0].BindingName);
            Assert.Equal("local", copy[0].BindingConfiguration);
            Assert.Equal("net.tcp://127.0.0.1:8081/Licensing", copy[1].EndpointUri);
            Assert.Equal("tcp", copy[1].BindingConfiguration);
        }

        /// <summary>
        /// GetLicense's request and response go through WCF's message contract serialization, the
        /// way the LicenseRetrievalServiceClient sends and reads them.
        /// </summary>
        [Fact]
        public void GetLicenseRequestAndResponseRoundTripAsMessages()
        {
            Guid machineId = Guid.NewGuid();
            var request = new LicenseRequest(new ClientMachineInformation { MachineId = machineId });
            // The converter is built from the message contract type and the operation's action.
            // FromMessage reads back what ToMessage wrote with the same converter.
            var requestConverter = TypedMessageConverter.Create(typeof(LicenseRequest),
                "urn:belnotro.net/2008/08/16/web/services/ILicenseRetrievalService/GetLicense");
            Message requestMessage = requestConverter.ToMessage(request, MessageVersion.Soap11);
            var requestCopy = (LicenseRequest)requestConverter.FromMessage(requestMessage);
            Assert.Equal(machineId, requestCopy.Request.MachineId);

            // A fixed UTC value gives a known time to compare after the round trip, unlike Now.
            var expiration = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // The first license carries user and expiry and the second a machine id, so both kinds
            // of field are checked. The empty validation list has to survive as well.
            var response = new LicenseResponse(new List<ValidationItem>(), new List<ClientLicense>
            {
                new ClientLicense { Username = "jdoe", LicenseType = LicenseType.Trial, ExpirationDate = expiration },
                new ClientLicense { LicenseType = LicenseType.Machine, MachineId = machineId },
            });
            var responseConverter = TypedMessageConverter.Create(typeof(LicenseResponse),
                "urn:belnotro.net/2008/08/16/web/services/ILicenseRetrievalService/GetLicenseResponse");
            Message responseMessage = responseConverter.ToMessage(response, MessageVersion.Soap11);
            var responseCopy = (LicenseResponse)responseConverter.FromMessage(responseMessage);

            Assert.Equal(2, responseCopy.Result.Count);
            Assert.Equal("jdoe", responseCopy.Result[0].Username);
            Assert.Equal(LicenseType.Trial, responseCopy.Result[0].LicenseType);
            Assert.Equal(expiration, responseCopy.Result[0].ExpirationDate);
            Assert.Equal(LicenseType.Machine, responseCopy.Result[1].LicenseType);
            Assert.Equal(machineId, responseCopy.Result[1].MachineId);
        }

        /// <summary>
        /// Sharing a template sends a Model and casts what UploadItemInformation returns back to
        /// Model: the operation's known types must carry it through as a Model.
        /// </summary>
        [Fact]
        public void UploadItemInformationKeepsTheModelType()
        {
            // Known types come from the contract's operation description, which is the set WCF
            // itself uses for this operation. A missing operation name gives null here.
            OperationDescription operation = ContractDescription.GetContract(typeof(IItemShareService))
                .Operations.Find("UploadItemInformation");
            var model = new Model
            {
                ItemGuid = Guid.NewGuid(),
                ItemType = ItemType.Model,
                Name = "Template",
                CategoryGuid = Guid.NewGuid(),
                FileSize = 1234,
                KeywordText = "a b",
            };

            // The value is declared as Item but is a Model at run time. Without Model among the
            // known types, writing fails and the type check below cannot pass.
            Item copy = RoundTrip<Item>(model, operation.KnownTypes);

            var modelCopy = Assert.IsType<Model>(copy);
            Assert.Equal(model.ItemGuid, modelCopy.ItemGuid);
            Assert.Equal(ItemType.Model, modelCopy.ItemType);
            Assert.Equal(model.CategoryGuid, modelCopy.CategoryGuid);
            Assert.Equal(1234, modelCopy.FileSize);
            Assert.Equal("a b", modelCopy.KeywordText);
        }
    }
}
