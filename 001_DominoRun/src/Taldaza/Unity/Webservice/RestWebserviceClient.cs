using System;
using System.Collections;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Taldaza.Json;

namespace Taldaza.Unity.Webservice
{
	/// <summary>
	/// Calls a JSON web service over HTTP. The answer is turned into the result type and handed to
	/// the callback on the thread that made the call (the game's main thread, through its
	/// synchronization context), either whole or as the result's public properties in declaration
	/// order when the callback takes those. A failed call hands the callback failure values; a
	/// callback whose one value would be null has no result then and, as in WebserviceClient, is not called.
	/// </summary>
	public class RestWebserviceClient
	{
		private static readonly HttpClient _httpClient = new HttpClient();

		public RestWebserviceClient(string address)
		{
			Address = address;
		}

		public string Address { get; private set; }

		public void Get(string path, Delegate action, Type resultType)
		{
			Call(new HttpRequestMessage(HttpMethod.Get, Address + path), action, resultType);
		}

		public void Post(string path, string json, Delegate action, Type resultType)
		{
			var request = new HttpRequestMessage(HttpMethod.Post, Address + path);
			request.Content = new StringContent(json, Encoding.UTF8, "application/json");
			Call(request, action, resultType);
		}

		private void Call(HttpRequestMessage request, Delegate action, Type resultType)
		{
			var context = SynchronizationContext.Current;
			if (context != null)
			{
				context.OperationStarted();
			}

			Task.Run(async () =>
			{
				object[] arguments;
				try
				{
					using (var response = await _httpClient.SendAsync(request))
					{
						response.EnsureSuccessStatusCode();
						var json = await response.Content.ReadAsStringAsync();
						arguments = GetArguments(action, resultType, JsonManager.Deserialize(resultType, json));
					}
				}
				catch (Exception ex)
				{
					UnityEngine.Debug.LogWarning("Webservice call " + request.RequestUri + " failed: " + ex.Message);
					arguments = action.GetMethodInfo().GetParameters().Select(p => GetFailureValue(p.ParameterType)).ToArray();
					if (arguments.Length == 1 && arguments[0] == null) { context?.OperationCompleted(); return; }
				}

				if (context != null)
				{
					context.Post(state =>
					{
						context.OperationCompleted();
						action.DynamicInvoke(arguments);
					}, null);
				}
				else
				{
					action.DynamicInvoke(arguments);
				}
			});
		}

		private static object[] GetArguments(Delegate action, Type resultType, object result)
		{
			var parameters = action.GetMethodInfo().GetParameters();
			if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(resultType))
			{
				return new[] { result };
			}

			return ReflectionHelper.GetPublicProperties(resultType).Select(p => result == null ? null : p.GetValue(result, null)).ToArray();
		}

		/// <summary>
		/// The value a parameter gets when the call failed: false, null, an empty list, and for an
		/// enum its last member named Failed..., else its default.
		/// </summary>
		private static object GetFailureValue(Type type)
		{
			if (type.IsEnum)
			{
				var failed = Enum.GetNames(type).LastOrDefault(n => n.StartsWith("Failed"));
				return failed != null ? Enum.Parse(type, failed) : Activator.CreateInstance(type);
			}
			if (typeof(IList).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
			{
				return Activator.CreateInstance(type);
			}
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
	}
}
