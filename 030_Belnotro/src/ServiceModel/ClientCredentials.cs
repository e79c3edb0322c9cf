/*
 * Gives WCF clients a username and password fetched through a callback when each channel opens.
 * ClientCredentials keeps the GetUsernameCredentials callback and adds a channel initializer to
 * endpoints whose binding is secured. When the channel opens, the initializer calls the callback
 * and adds the result to the channel's parameter collection as a NetworkCredential. Later, the
 * token manager that ClientCredentials creates reads the first channel parameter for a UserName
 * signature token and passes it to UsernameSecurityTokenProvider. Token creation therefore depends
 * on the initializer having run first.
 */
using System;
using Belnotro.AppCloud;

namespace Belnotro.ServiceModel
{
	using System;
	using System.ServiceModel;
	using System.ServiceModel.Description;
	using System.ServiceModel.Channels;
	using System.ServiceModel.Dispatcher;
	using System.Net;
	using System.ServiceModel.Security;
	using System.IdentityModel.Selectors;
	using System.IdentityModel.Tokens;

	public class ClientCredentials : System.ServiceModel.Description.ClientCredentials
	{
		GetUsernameCredentials m_getCredentials;

		public ClientCredentials(GetUsernameCredentials getCredentials)
			: base()
		{
			m_getCredentials = getCredentials;
		}

		/// <summary>
		/// base(other) copies the base settings; the callback is passed separately because the base
		/// copy does not carry it.
		/// </summary>
		protected ClientCredentials(GetUsernameCredentials getCredentials, ClientCredentials other)
			: base(other)
		{
			m_getCredentials = getCredentials;
		}

		public override void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
		{
			// The initializer is added only when the binding has a security element, since without
			// one no username token is requested.
			SecurityBindingElement sbe = serviceEndpoint.Binding.CreateBindingElements().Find<SecurityBindingElement>();
			if (sbe != null)
			{
				behavior.InteractiveChannelInitializers.Add(new UsernameInteractiveChannelInitializer(m_getCredentials));
			}

			base.ApplyClientBehavior(serviceEndpoint, behavior);
		}

		public override SecurityTokenManager CreateSecurityTokenManager()
		{
			return (new UsernameCredentialsSecurityTokenManager(this));
		}

		/// <summary>
		/// WCF can clone credentials behaviors, and passing m_getCredentials keeps the same
		/// callback on the clone.
		/// </summary>
		protected override System.ServiceModel.Description.ClientCredentials CloneCore()
		{
			return (new ClientCredentials(m_getCredentials, this));
		}
	}

	public class UsernameInteractiveChannelInitializer : IInteractiveChannelInitializer
	{
		GetUsernameCredentials m_getUsernameCredentials;

		public UsernameInteractiveChannelInitializer(GetUsernameCredentials getCredentials)
		{
			if (getCredentials == null)
				throw new ArgumentNullException("getCredentials");
			m_getUsernameCredentials = getCredentials;
		}

		#region IInteractiveChannelInitializer members...

		/// <summary>
		/// Completes synchronously: the callback runs inline and the credential is stored before
		/// the result is returned.
		/// </summary>
		IAsyncResult IInteractiveChannelInitializer.BeginDisplayInitializationUI(IClientChannel channel, AsyncCallback callback, object state)
		{
			AsyncResult result = new AsyncResult();
			result.m_channel = channel;
			result.m_callback = callback;
			result.m_state = state;
			result.m_completedSynchronously = true;

			string username, password;
			m_getUsernameCredentials(out username, out password);
			ChannelParameterCollection parms = channel.GetProperty<ChannelParameterCollection>();
			// This credential is the item the token manager later reads at index 0 of the same
			// collection.
			parms.Add(new NetworkCredential(username, password));

			return (result);
		}

		/// <summary>
		/// Only marks the result completed; the channel parameters were already filled in the Begin
		/// call.
		/// </summary>
		void IInteractiveChannelInitializer.EndDisplayInitializationUI(IAsyncResult result)
		{
			AsyncResult ar = (AsyncResult)result;

			ar.m_isCompleted = true;
		}

		#endregion

		class AsyncResult : IAsyncResult
		{
			internal object m_state;
			internal bool m_isCompleted;
			internal bool m_completedSynchronously;
			internal IClientChannel m_channel;
			internal AsyncCallback m_callback;

			#region IAsyncResult members...

			object IAsyncResult.AsyncState { get { return (m_state); } }
			/// <summary>
			/// Returns an event that is already signalled, so waiting on it returns at once.
			/// </summary>
			System.Threading.WaitHandle IAsyncResult.AsyncWaitHandle { get { return (new System.Threading.ManualResetEvent(true)); } }
			bool IAsyncResult.CompletedSynchronously { get { return (m_completedSynchronously); } }
			bool IAsyncResult.IsCompleted { get { return (m_isCompleted); } }

			#endregion
		}
	}

	class UsernameCredentialsSecurityTokenManager : ClientCredentialsSecurityTokenManager
	{
		internal UsernameCredentialsSecurityTokenManager(ClientCredentials parent)
			: base(parent)
		{
		}

		public override SecurityTokenProvider CreateSecurityTokenProvider(SecurityTokenRequirement tokenRequirement)
		{
			// Only signature requirements for a UserName token get the custom provider; every
			// other requirement falls through to the base manager.
			if (tokenRequirement.KeyUsage == SecurityKeyUsage.Signature)
			{
				NetworkCredential credential = null;
				ChannelParameterCollection channelParameters = (ChannelParameterCollection)tokenRequirement.Properties[System.ServiceModel.Security.Tokens.ServiceModelSecurityTokenRequirement.ChannelParametersCollectionProperty];
				// Uses an "as" cast, so a first parameter that is not a NetworkCredential yields
				// null.
				credential = (channelParameters[0] as NetworkCredential);
				if (tokenRequirement.TokenType == SecurityTokenTypes.UserName)
				{
					return (new UsernameSecurityTokenProvider(credential));
				}
			}

			return (base.CreateSecurityTokenProvider(tokenRequirement));
		}
	}
}
