/*
 * Exception for failed service calls that keeps an eServiceStatus; an empty message falls back to
 * the status name, e.g. HTTP_REQUEST_FAILED.
 */
using System;
using Renvaren.Location.Services.Internals;

namespace Renvaren.Location.Services
{
	public class ServiceRequestException : Exception
	{
		internal eServiceStatus ServiceStatusCode { get; private set; }

		internal ServiceRequestException(string msg, eServiceStatus serviceStatusCode, Exception innerException)
			: base(string.IsNullOrEmpty(msg) ? serviceStatusCode.ToString() : msg, innerException)
		{
			ServiceStatusCode = serviceStatusCode;
		}
	}
}
