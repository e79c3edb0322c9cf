namespace Belnotro.ServiceModel.Services
{
	using System;
	using System.Security.Cryptography;
	using System.ServiceModel;
	using Belnotro.AppCloud;
	using System.IdentityModel.Tokens;
	using System.IdentityModel.Selectors;
	using System.ServiceModel.Security;
	using System.Security;
	using System.ServiceModel.Channels;

	[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
	[ServiceContract(Namespace = "urn:belnotro.net/2008/05/02/web/services", ConfigurationName = "Belnotro.ServiceModel.Services.IIdentityService")]
	public interface IIdentityService
	{
		[OperationContract(Action = "urn:belnotro.net/2008/05/02/web/services/IIdentityService/ValidateUser", ReplyAction = "urn:belnotro.net/2008/05/02/web/services/IIdentityService/ValidateUserResponse")]
		void ValidateUser();

		[OperationContract(AsyncPattern = true, Action = "urn:belnotro.net/2008/05/02/web/services/IIdentityService/ValidateUser", ReplyAction = "urn:belnotro.net/2008/05/02/web/services/IIdentityService/ValidateUserResponse")]
		IAsyncResult BeginValidateUser(AsyncCallback callback, object asyncState);
		void EndValidateUser(IAsyncResult result);
	}
}
