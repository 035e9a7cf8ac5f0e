/*
 * Exceptions the controller throws: EcoDmsHttpException keeps the HTTP status of a failed call,
 * EcoDmsInvalidObject reports classification keys that fail the local check, and
 * EcoDmsAPIConnectsException carries only a message.
 */
using System;
using System.Net;

namespace ecoDMS.Library
{
	public class EcoDmsHttpException : Exception
	{
		public HttpStatusCode StatusCode { get; set; }

		public EcoDmsHttpException(string message, HttpStatusCode statuscode) : base(message)
		{
			StatusCode = statuscode;
		}
	}

	public class EcoDmsAPIConnectsException : Exception
	{
		public EcoDmsAPIConnectsException(string message) : base(message)
		{
		}
	}

	public class EcoDmsInvalidObject : Exception
	{
		public EcoDmsInvalidObject(string message) : base(message)
		{
		}
	}
}
