/*
 * Issues WCF username tokens from a NetworkCredential captured at construction.
 */
using System;
using Belnotro.AppCloud;

namespace Belnotro.ServiceModel
{
	using System.IdentityModel;
	using System.IdentityModel.Selectors;
	using System.Net;
	using System.ServiceModel.Security.Tokens;
	using System.IdentityModel.Tokens;

	class UsernameSecurityTokenProvider : SecurityTokenProvider
	{
		NetworkCredential m_credential;

		internal UsernameSecurityTokenProvider(NetworkCredential credential)
			: base()
		{
			m_credential = credential;
		}

		protected override SecurityToken GetTokenCore(TimeSpan timeout)
		{
			// A new token is built on every request from the credential's current UserName and
			// Password values.
			UserNameSecurityToken token = new UserNameSecurityToken(m_credential.UserName, m_credential.Password);
			return (token);
		}
	}
}
