namespace Taldaza.Unity.Webservice {
	using System;
	using System.Net;

	/// <summary>
	/// What one SOAP call carries from the request to the response.
	/// </summary>
	public class WebserviceCallState {
		public HttpWebRequest Request { get; set; }
		public string SoapRequestXML { get; set; }
		public string SoapResponseXml { get; set; }
		public Action<WebserviceCallState> OnResponse { get; set; }
		public Delegate ExternalDelegate { get; set; }
		public string ResultName { get; set; }
		public Type ResultType { get; set; }
	}
} // Taldaza.Unity.Webservice
