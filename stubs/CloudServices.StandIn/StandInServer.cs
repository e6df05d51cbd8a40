// Stand-in for the cloud services (storage, metadata, assets, presentation, profiles, surveys,
// assessments, keys, token endpoint): the HTTP listener, request parsing and routing. Everything it
// answers comes from what it was sent before; nothing is kept past Stop().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices.StandIn
{
	/// <summary>
	/// Serves every cloud endpoint at http://127.0.0.1:&lt;port&gt;/, so each base URL the clients take
	/// is that one root. Start it with Start(port) (0 picks a free port) and end it with Stop().
	/// </summary>
	public partial class StandInServer : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();
		// One lock around every handler: the state is plain dictionaries.
		private readonly object _gate = new object();

		public int Port { get; }

		public string BaseUrl { get; }

		private StandInServer(int port)
		{
			Port = port;
			BaseUrl = $"http://127.0.0.1:{port}/";
			_listener.Prefixes.Add(BaseUrl);
		}

		public static StandInServer Start(int port = 0)
		{
			for (var attempt = 1; ; attempt++)
			{
				var server = new StandInServer(port != 0 ? port : FreePort());
				try
				{
					server._listener.Start();
				}
				catch (Exception) when (port == 0 && attempt < 5)
				{
					// Another process took the free port between the probe and the bind.
					continue;
				}
				_ = server.AcceptLoopAsync();
				return server;
			}
		}

		public void Stop()
		{
			if (_listener.IsListening)
			{
				_listener.Stop();
			}
			_listener.Close();
		}

		public void Dispose() => Stop();

		private static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private async Task AcceptLoopAsync()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await _listener.GetContextAsync().ConfigureAwait(false);
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(context));
			}
		}

		private void Serve(HttpListenerContext context)
		{
			var request = context.Request;
			Reply reply;
			try
			{
				var body = new MemoryStream();
				request.InputStream.CopyTo(body);
				var rawUrl = request.RawUrl ?? "/";
				var queryAt = rawUrl.IndexOf('?');
				var call = new Call
				{
					Method = request.HttpMethod.ToUpperInvariant(),
					Path = (queryAt < 0 ? rawUrl : rawUrl.Substring(0, queryAt))
					.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(Uri.UnescapeDataString).ToArray(),
					Query = queryAt < 0 ? "" : rawUrl.Substring(queryAt + 1),
					Body = body.ToArray(),
					ContentType = request.ContentType ?? "",
					Authorization = request.Headers["Authorization"]
				};
				lock (_gate)
				{
					reply = Route(call);
				}
			}
			catch (JsonException e)
			{
				reply = Error(422, "The body is not the JSON expected: " + e.Message);
			}
			catch (Exception e)
			{
				reply = Error(500, e.ToString());
			}

			var response = context.Response;
			try
			{
				response.StatusCode = reply.Status;
				if (reply.ContentType != null)
				{
					response.ContentType = reply.ContentType;
				}
				var bytes = reply.Body ?? new byte[0];
				response.ContentLength64 = bytes.Length;
				if (request.HttpMethod != "HEAD" && bytes.Length > 0)
				{
					response.OutputStream.Write(bytes, 0, bytes.Length);
				}
				response.Close();
			}
			catch (Exception)
			{
				// The caller went away; nothing is left to tell it.
				response.Abort();
			}
		}

		/// <summary>
		/// Paths are matched by their leading segments. Token, content, thumbnail and instance calls
		/// are anonymous, and so are asset reads (an asset client built without auth sends them
		/// bare); every other call needs a bearer token issued here.
		/// </summary>
		private Reply Route(Call c)
		{
			var p = c.Path;
			if (Is(p, "oauth2"))
			{
				return OAuth(c);
			}
			if (Is(p, "content"))
			{
				return Content(c);
			}
			if (Is(p, "api", "v0", "instance"))
			{
				return Instance(c);
			}

			c.Session = Authenticate(c.Authorization);
			var anonymousRead = c.Method == "GET" && (Is(p, "asset", "collections") || Is(p, "CollectionAssets"));
			if (c.Session == null && !anonymousRead)
			{
				return Error(401, "A bearer token issued by this server is required.");
			}

			return Storage(c) ?? Metadata(c) ?? Assets(c) ?? Presentation(c) ?? Surveys(c)
				?? Profiles(c) ?? Assessments(c) ?? Keys(c)
				?? Error(404, $"No endpoint for {c.Method} /{string.Join("/", p)}.");
		}

		private static bool Is(string[] path, params string[] prefix)
		{
			return path.Length >= prefix.Length
				&& prefix.Select((s, i) => string.Equals(path[i], s, StringComparison.OrdinalIgnoreCase)).All(b => b);
		}

		private static string NewId() => Guid.NewGuid().ToString("N").Substring(0, 16);

		/// <summary>
		/// 403 unless the caller's token subject owns the record; null when it does.
		/// </summary>
		private static Reply NotOwner(Call c, string owner)
		{
			return c.Session?.Sub == owner ? null : Error(403, "The record belongs to another user.");
		}

		/// <summary>
		/// Looks a record up by its key: 404 when there is none, else as NotOwner with its owner.
		/// </summary>
		private static Reply FindOwned<T>(Call c, Dictionary<string, T> records, string key, string what, Func<T, string> owner, out T record)
		{
			return !records.TryGetValue(key, out record) ? Error(404, $"No {what} {key}.") : NotOwner(c, owner(record));
		}

		private static string Str(JToken json, string name)
		{
			var value = (json as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);
			if (value == null || value.Type == JTokenType.Null)
			{
				return null;
			}
			return value.Type == JTokenType.String ? (string)value : value.ToString(Formatting.None);
		}

		/// <summary>
		/// The first string in a body, for bodies whose only field's name is not known.
		/// </summary>
		private static string FirstString(JToken json)
		{
			return json.Type == JTokenType.String ? (string)json
				: (json as JContainer)?.Descendants().FirstOrDefault(t => t.Type == JTokenType.String)?.ToString();
		}

		private static Reply Json(int status, object body) => new Reply
		{
			Status = status,
			ContentType = "application/json; charset=utf-8",
			Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body))
		};

		private static Reply Text(int status, string text, string contentType) => new Reply
		{
			Status = status,
			ContentType = contentType,
			Body = Encoding.UTF8.GetBytes(text)
		};

		private static Reply Empty(int status) => new Reply { Status = status };

		private static Reply Error(int status, string message) => Json(status, new { error = message });

		private sealed class Reply
		{
			public int Status;
			public string ContentType;
			public byte[] Body;
		}

		private sealed class Call
		{
			public string Method;
			public string[] Path;
			public string Query;
			public byte[] Body;
			public string ContentType;
			public string Authorization;
			public Session Session;
			private JToken _json;

			public string Text => Encoding.UTF8.GetString(Body);

			// Dates stay text, so they go back as they were sent.
			public JToken Json => _json ??= Body.Length == 0 ? JValue.CreateNull()
				: JToken.Load(new JsonTextReader(new StringReader(Text)) { DateParseHandling = DateParseHandling.None });

			/// <summary>
			/// Reads one query parameter whatever separators the client joined the query with: "=" and
			/// "&amp;" or "&lt;…&gt;" placeholders, percent-escaped or not, with or without a doubled "?".
			/// Values are URL-encoded by the client and decoded here.
			/// </summary>
			public string Arg(string name)
			{
				var query = Regex.Replace(Regex.Replace(Query, "%3C", "<", RegexOptions.IgnoreCase), "%3E", ">", RegexOptions.IgnoreCase);
				var match = Regex.Match(query, @"(?:^|[?&;>])" + Regex.Escape(name) + @"(?:=|<[^<>]*>)([^&;?<]*)");
				return match.Success ? WebUtility.UrlDecode(match.Groups[1].Value) : null;
			}

			/// <summary>
			/// The parts of a multipart/form-data body as (name, bytes).
			/// </summary>
			public List<(string Name, byte[] Data)> Parts()
			{
				var boundary = Regex.Match(ContentType, @"boundary=""?([^"";]+)""?").Groups[1].Value;
				var delimiter = Encoding.ASCII.GetBytes("--" + boundary);
				var parts = new List<(string, byte[])>();
				var at = IndexOf(Body, delimiter, 0);
				while (at >= 0)
				{
					var start = at + delimiter.Length;
					if (start + 1 < Body.Length && Body[start] == '-' && Body[start + 1] == '-')
					{
						break;
					}
					var next = IndexOf(Body, delimiter, start);
					if (next < 0)
					{
						break;
					}
					var headersEnd = IndexOf(Body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
					if (headersEnd > 0 && headersEnd < next)
					{
						var headers = Encoding.UTF8.GetString(Body, start, headersEnd - start);
						var name = Regex.Match(headers, @"(?:^|;)\s*name=""?([^"";\r\n]*)""?", RegexOptions.Multiline).Groups[1].Value;
						var dataStart = headersEnd + 4;
						// The part's data ends with the CRLF that precedes the next delimiter.
						var data = new byte[Math.Max(0, next - 2 - dataStart)];
						Buffer.BlockCopy(Body, dataStart, data, 0, data.Length);
						parts.Add((name, data));
					}
					at = next;
				}
				return parts;
			}

			private static int IndexOf(byte[] haystack, byte[] needle, int from)
			{
				for (var i = from; i <= haystack.Length - needle.Length; i++)
				{
					var j = 0;
					while (j < needle.Length && haystack[i + j] == needle[j])
					{
						j++;
					}
					if (j == needle.Length)
					{
						return i;
					}
				}
				return -1;
			}
		}
	}
}
