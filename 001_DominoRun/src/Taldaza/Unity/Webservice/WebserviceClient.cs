/*
 * Calls SOAP web service operations over HTTP POST. It builds a request whose SOAPAction header is
 * made from a namespace, interface and method name, turns a reflected method's parameters and
 * argument values into a SOAP envelope, and sends it asynchronously. The CallWebservice overloads
 * all end in the widest one, which packs request, envelope, result name and callbacks into a
 * WebserviceCallState. GetRequestStreamCallback writes the body, and GetResponseCallback reads the
 * reply and hands the state to its OnResponse action. The overload that takes a result type uses
 * this class's OnResponse, which deserializes the envelope and invokes the caller's delegate.
 */
namespace Taldaza.Unity.Webservice {
	using System;
	using System.IO;
	using System.Linq;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Text;
	using System.Reflection;
	using System.Net;

	public class WebserviceClient {
	
		/// <summary>
		/// This is used for both the SOAPAction header and the body element's xmlns whenever a
		/// constructor without a namespace argument is used.
		/// </summary>
		private const string DEFAULT_NAMESPACE = "http://tempuri.org/";
	
		public WebserviceClient(string address, string interfaceName) : this(address, DEFAULT_NAMESPACE, interfaceName, new XmlSerializerNamespaces()) {
		}
		
		public WebserviceClient(string address, string interfaceName, XmlSerializerNamespaces namespaceDefinitions) : this(address, DEFAULT_NAMESPACE, interfaceName, namespaceDefinitions) {
		}
		
		/// <summary>
		/// All four values are required. An empty string or a null namespace set throws
		/// ArgumentException.
		/// </summary>
		public WebserviceClient(string address, string nameSpace, string interfaceName, XmlSerializerNamespaces namespaceDefinitions) {
			if (string.IsNullOrEmpty(address)) {
				throw new ArgumentException("String must not be null or empty.", "address");
			}
			
			if (string.IsNullOrEmpty(nameSpace)) {
				throw new ArgumentException("String must not be null or empty.", "nameSpace");
			}
			
			if (string.IsNullOrEmpty(interfaceName)) {
				throw new ArgumentException("String must not be null or empty.", "interfaceName");
			}
			
			if (namespaceDefinitions == null) {
				throw new ArgumentException("Argument must not be null or empty.", "namespaceDefinitions");
			}
			
			Address = address;
			Namespace = nameSpace;
			InterfaceName = interfaceName;
			NamespaceDefinitions = namespaceDefinitions;
		}
		
		// Properties
		// ----------------------------------------
		public string Address { get; protected set; }
		public string Namespace { get; protected set; }
		public string InterfaceName { get; protected set; }
		
		public XmlSerializerNamespaces NamespaceDefinitions { get; protected set; }
		
		// Methods
		// ----------------------------------------
		public HttpWebRequest CreateHttpWebRequest(string methodName) {		
			return CreateHttpWebRequest(Namespace, InterfaceName, methodName);
		}
		
		public HttpWebRequest CreateHttpWebRequest(string interfaceName, string methodName) {
			return CreateHttpWebRequest(Namespace, interfaceName, methodName);
		}
		
		/// <summary>
		/// The header is the plain concatenation of namespace, interface, "/" and method, so the
		/// namespace must carry its own trailing separator. For example, namespace "N/", interface
		/// "IGame" and method "Login" give "N/IGame/Login". The body is written later, in
		/// GetRequestStreamCallback.
		/// </summary>
		public HttpWebRequest CreateHttpWebRequest(string nameSpace, string interfaceName, string methodName) {
			if (string.IsNullOrEmpty(nameSpace)) {
				throw new ArgumentException("String must not be null or empty.", "nameSpace");
			}
			
			if (string.IsNullOrEmpty(interfaceName)) {
				throw new ArgumentException("String must not be null or empty.", "interfaceName");
			}
			
			if (string.IsNullOrEmpty(methodName)) {
				throw new ArgumentException("String must not be null or empty.", "methodName");
			}

			// WebRequest.Create chooses the request type from the address scheme. The as-cast
			// yields an HttpWebRequest only for http and https addresses.
			HttpWebRequest request = WebRequest.Create(Address) as HttpWebRequest;
			request.ContentType = "text/xml;charset=utf-8";
			request.Method = "POST";	
			request.Headers["SOAPAction"] = nameSpace + interfaceName + "/" + methodName;
			
			return request;
		}
		
		public void CallWebservice(MethodBase method, Action<WebserviceCallState> webserviceCallStateAction, Delegate del, params object[] args) {			
			HttpWebRequest httpWebRequest = CreateHttpWebRequest(method.Name);
			CallWebservice(httpWebRequest, method, webserviceCallStateAction, del, args);
		}
		
		public void CallWebservice(MethodBase method, int ignoreParameter, Action<WebserviceCallState> webserviceCallStateAction, Delegate del, params object[] args) {			
			HttpWebRequest httpWebRequest = CreateHttpWebRequest(method.Name);
			CallWebservice(httpWebRequest, method, ignoreParameter, webserviceCallStateAction, del, args);
		}
		
		/// <summary>
		/// This is the only overload that sets a result type. It passes OnResponse as the state
		/// action, so the reply is deserialized and handed to action.
		/// </summary>
		public void CallWebservice(MethodBase method, int ignoreParameter, Type resultType, Delegate action, params object[] args) {		
			HttpWebRequest httpWebRequest = CreateHttpWebRequest(method.Name);
			CallWebservice(httpWebRequest, method.Name, method, ignoreParameter, resultType, OnResponse, action, args);
		}
		
		public void CallWebservice(string webserviceMethodName, MethodBase method, Action<WebserviceCallState> webserviceCallStateAction, Delegate del, params object[] args) {			
			HttpWebRequest httpWebRequest = CreateHttpWebRequest(webserviceMethodName);
			CallWebservice(httpWebRequest, method, webserviceCallStateAction, del, args);
		}
		
		public void CallWebservice(HttpWebRequest httpWebRequest, MethodBase method, Action<WebserviceCallState> webserviceCallStateAction, Delegate del, params object[] args) {
			// -1 means no parameter is skipped.
			CallWebservice(httpWebRequest, method, -1, webserviceCallStateAction, del, args);
		}
		
		public void CallWebservice(HttpWebRequest httpWebRequest, MethodBase method, int ignoreParameter, Action<WebserviceCallState> webserviceCallStateAction, Delegate del, params object[] args) {
			// With a null result type, the reply reaches webserviceCallStateAction only as raw XML
			// inside the state.
			CallWebservice(httpWebRequest, method.Name, method, ignoreParameter, null, webserviceCallStateAction, del, args);
		}
		
		public void CallWebservice(HttpWebRequest httpWebRequest, string webserviceMethodName, MethodBase method, int ignoreParameter, Type resultType, Action<WebserviceCallState> webserviceCallStateAction, Delegate action, params object[] args) {
			// ResultName is the method name plus "Response", so Login gives LoginResponse, the
			// element OnResponse reads from the reply.
			WebserviceCallState state = new WebserviceCallState {
				Request = httpWebRequest,
				SoapRequestXML = BuildSoapTelegram(method, Namespace, ignoreParameter, args),
				OnResponse = webserviceCallStateAction,
				ExternalDelegate = action,
				ResultName = webserviceMethodName + "Response",
				ResultType = resultType
			};
			
			UnityEngine.Debug.Log("Calling webservice method: " + webserviceMethodName);

			// This only starts the send and returns before the request is written. Everything
			// after runs on the asynchronous callbacks.
			httpWebRequest.BeginGetRequestStream(new AsyncCallback(GetRequestStreamCallback), state);
		}
		
		// Internals
		// ----------------------------------------
		protected string BuildSoapTelegram(MethodBase method, string methodNamespace, int ignoreParamIndex, params object[] args) {
			string methodName = method.Name;
			ParameterInfo[] parameters = method.GetParameters();
			
			string soapMessage = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
			soapMessage += "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">";
			soapMessage += "<s:Body>";
			if (parameters.Length > 0) {
				soapMessage += string.Format("<{0} xmlns=\"{1}\">", methodName, methodNamespace);
				int paramIndex = 0;
				foreach (ParameterInfo param in parameters) {
					// The parameter at ignoreParamIndex is skipped, while args stays indexed by
					// the full parameter list. For Login(user, pw, cb) with index 2, args[0] and
					// args[1] become <user> and <pw>, and args[2] is not sent.
					if (ignoreParamIndex >= 0 && paramIndex == ignoreParamIndex) {
						paramIndex++;
						continue;
					}
					
					string paramName = param.Name;
					
					string serializedValue = null;
					string paramTypeString = null;
					
					string namespaceName = null;
					string namespacePrefix = null;
					
					if (args.Length > paramIndex && args[paramIndex] != null) {
						serializedValue = args[paramIndex].ToString();
						paramTypeString = args[paramIndex].GetType().ToString();
					}
					
					// A value whose ToString differs from its type name is written as text. A
					// value whose ToString returns its full type name, as the default
					// object.ToString does, is XML-serialized as a complex type.
					if (serializedValue != null && serializedValue != paramTypeString) {
						soapMessage += string.Format("<{0}>{1}</{0}>", paramName, serializedValue);
					} else if (serializedValue != null) { // complex type
						XmlSerializer s = new XmlSerializer(args[paramIndex].GetType());
						StringWriter sw = new StringWriter();
						s.Serialize(XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true }), args[paramIndex], NamespaceDefinitions);

						string serializedParam = sw.ToString();

						int lastIndex = paramTypeString.LastIndexOf('.');
						string typeNameOnly = paramTypeString;
						if (lastIndex >= 0) {
							typeNameOnly = paramTypeString.Substring(lastIndex + 1);
							namespaceName = paramTypeString.Substring(0, lastIndex);
							namespacePrefix = "d4p" + paramIndex;
						}
						
						// Every occurrence of the short type name is replaced with the parameter
						// name. A UserData argument for parameter user therefore gets <user> as
						// its root tag.
						serializedParam = serializedParam.Replace(typeNameOnly, paramName);
						soapMessage += serializedParam;
					} else {
						// Null arguments, and parameters with no argument at their index, are sent
						// as nil elements.
						soapMessage += string.Format("<{0} i:nil=\"true\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" />", paramName);
					}
				
					paramIndex++;
				}
				
				soapMessage += string.Format("</{0}>", methodName);
			} else {
				// A method without parameters gets a self-closing element in the given namespace.
				soapMessage += string.Format("<{0} xmlns=\"{1}\" />", methodName, methodNamespace);
			}
			
			soapMessage += "</s:Body>";
			soapMessage += "</s:Envelope>";
			
			return soapMessage;
		}
		
		// Callbacks
		// ----------------------------------------		
		protected static void GetRequestStreamCallback(IAsyncResult asynchronousResult) {			
			HttpWebRequest httpWebRequest = ((WebserviceCallState)asynchronousResult.AsyncState).Request;
			// This runs on the asynchronous callback thread, with the call state carried in
			// AsyncState.
			Stream requestStream = httpWebRequest.EndGetRequestStream(asynchronousResult);
			
			UTF8Encoding encoding = new UTF8Encoding();
			// The envelope is encoded as UTF-8, matching the charset declared in ContentType.
			byte[] xmlData = encoding.GetBytes(((WebserviceCallState)asynchronousResult.AsyncState).SoapRequestXML);
			
			requestStream.Write(xmlData, 0, xmlData.Length);
			requestStream.Dispose();
			
			httpWebRequest.BeginGetResponse(new AsyncCallback(GetResponseCallback), asynchronousResult.AsyncState);
		}
		
		protected static void GetResponseCallback(IAsyncResult asynchronousResult) {
			HttpWebRequest httpWebRequest = ((WebserviceCallState)asynchronousResult.AsyncState).Request;
			
			// An HTTP error status or a network failure surfaces here as a WebException on this
			// callback thread. In that case the state action is not called.
			HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.EndGetResponse(asynchronousResult);
			Stream httpResponseStream = httpResponse.GetResponseStream();
			StreamReader streamReader = new StreamReader(httpResponseStream);
			string soapResponse = streamReader.ReadToEnd();
			
			((WebserviceCallState)asynchronousResult.AsyncState).SoapResponseXml = soapResponse;

            // The full reply is stored in the state before the action runs. The action runs on
            // this callback thread, not necessarily Unity's main thread.
            if (((WebserviceCallState)asynchronousResult.AsyncState).OnResponse != null) {
                ((WebserviceCallState)asynchronousResult.AsyncState).OnResponse((WebserviceCallState)asynchronousResult.AsyncState);
            }
			
			httpResponseStream.Dispose();
			streamReader.Dispose();
		}
		
		
		private void OnResponse(WebserviceCallState state) {
			// Nothing is delivered without both a delegate and a result type, nor when the
			// envelope yields no result.
			if (state.ExternalDelegate == null || state.ResultType == null) {
				return;
			} 
			
			UnityEngine.Debug.Log("OnResponse: " + state.ResultName);
			
			object result = SoapResponseHelper.GetEnvelopeContent(state.ResultType, state.SoapResponseXml, state.ResultName);
			if (result == null) {
				return;
			}
			
			Delegate d = state.ExternalDelegate;
			// If any delegate parameter can accept the result, the result is passed whole.
			// Otherwise, the values of its public properties are passed as separate arguments in
			// the order ReflectionHelper returns them, so a result with properties Id and Name
			// calls d(Id, Name).
			if ((from p in d.GetMethodInfo().GetParameters() where p.ParameterType.IsAssignableFrom(result.GetType()) select p).Count() > 0) {
				d.DynamicInvoke(result);
			} else {
				PropertyInfo[] propertyInfos = ReflectionHelper.GetPublicProperties(state.ResultType);
				object[] resultValue = new object[propertyInfos.Length];
				for (int i = 0; i < propertyInfos.Length; i++) {
					resultValue[i] = propertyInfos[i].GetValue(result, null);
				}
				d.DynamicInvoke(resultValue);
			}
		}
	} // WebserviceClient
} // Taldaza.Unity.Webservice
