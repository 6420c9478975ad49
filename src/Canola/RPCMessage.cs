/*
 * Data shapes for JSON-RPC calls: a Request is serialized with its method, params and id, and a
 * reply is read as a SuccessResponse with a result or a FailureResponse with an Error.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// JSON-RPC 2.0 messages exchanged with the game server.
/// </summary>
namespace Canola.RPCMessage {
	public class Request {
		public string jsonrpc = "2.0";
		public string method;
		/// <summary>
		/// Serialized under the JSON key "params".
		/// </summary>
		[JsonProperty("params")]
		public JObject parameters;
		public string id;

		public Request(string method, JObject parameters, string id) {
			this.method = method;
			this.parameters = parameters;
			this.id = id;
		}
	}

	public class SuccessResponse {
		public string jsonrpc;
		public JObject result;
		public string id;
	}

	public class Error {
		public int code;
		public string message;
	}

	public class FailureResponse {
		public string jsonrpc;
		public Error error;
		public string id;
	}
}
