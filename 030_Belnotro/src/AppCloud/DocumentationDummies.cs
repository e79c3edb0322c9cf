/*
 * Declares the callback signatures and reason enum shared by the client code;
 * GetUsernameCredentials is the callback through which the credentials classes obtain a username
 * and password.
 */
namespace Belnotro.AppCloud
{
	using System;

	public delegate bool OfflineCheck();
	public delegate bool InvalidCredentials(InvalidCredentialsReason reason);
	public delegate void GetUsernameCredentials(out string username, out string password);
	public delegate void SetUsernameCredentials(string username, string password);
	public delegate TClient CreateServiceInstance<TClient, TInterface>();
	public delegate void ReportException(Exception ex);

	public enum InvalidCredentialsReason
	{
		IncorrectCredentials,
		ConnectionFailure
	}
}
