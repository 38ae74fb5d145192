namespace Taldaza.Unity.Webservice {
	using System;
	using System.Linq;
	using System.Xml.Linq;
	using System.Xml.Serialization;

	public static class SoapResponseHelper {
		/// <summary>
		/// Reads the result inside the element named resultName of a SOAP envelope as the given
		/// type, or null when the envelope holds none.
		/// </summary>
		public static object GetEnvelopeContent(Type resultType, string soapResponseXml, string resultName) {
			XElement response = XDocument.Parse(soapResponseXml).Descendants().FirstOrDefault(e => e.Name.LocalName == resultName);
			XElement result = response != null ? response.Elements().FirstOrDefault() : null;
			if (result == null) {
				return null;
			}

			XmlSerializer serializer = new XmlSerializer(resultType, new XmlRootAttribute(result.Name.LocalName) { Namespace = result.Name.NamespaceName });
			using (var reader = result.CreateReader()) {
				return serializer.Deserialize(reader);
			}
		}
	}
} // Taldaza.Unity.Webservice
