// Stand-in for the game's servers (not the real service): an HTTP listener on the loopback address
// that GAME_SERVER gives. It answers the bad words, IPL history and points table from the data
// files beside it, registers a name with a key and a dId made for the uid, and prints each score.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UnityEngine;

namespace GameServer {
	public class Server : IDisposable {
		public const string RegisterPath = "/0mobile/register_user.php";
		public const string UpdateScorePath = "/0mobile/update_score.php";

		static readonly Dictionary<string, string> files = new Dictionary<string, string> {
			["/0mobile/badwords/bn.json"] = "badwords.json",
			["/0mobile/dynamic/iplcricket/iplhistory.json"] = "iplhistory.json",
			["/0mobile/dynamic/iplcricket/php/iplpointstable.php"] = "pointstable.json",
		};

		readonly HttpListener listener = new HttpListener();

		public Server(string address) {
			listener.Prefixes.Add(address.TrimEnd('/') + "/");
			listener.Start();
			Task.Run(Listen);
		}

		async Task Listen() {
			while (listener.IsListening) {
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); } catch { return; }
				Answer(context);
			}
		}

		void Answer(HttpListenerContext context) {
			string path = context.Request.Url.AbsolutePath, answer = null;
			try {
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				if (files.TryGetValue(path, out string file)) {
					answer = new StreamReader(typeof(Server).Assembly.GetManifestResourceStream(file)).ReadToEnd();
				} else if (path == RegisterPath) {
					JsonNode user = JsonNode.Parse(body);
					string uid = (string)user["uid"], name = (string)user["pName"];
					Runner.Print("[server] register " + uid + " " + name);
					answer = new JsonObject { ["result"] = true, ["data"] = new JsonObject { ["key"] = Hash("key:" + uid), ["dId"] = Hash("device:" + uid).Substring(0, 12), ["name"] = name } }.ToJsonString();
				} else if (path == UpdateScorePath) {
					Runner.Print("[server] score " + JsonNode.Parse(body).ToJsonString());
					answer = "{\"result\":true}";
				}
				context.Response.StatusCode = answer == null ? 404 : 200;
			} catch (Exception) {
				context.Response.StatusCode = 400;
			}
			context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer ?? "{}"));
			context.Response.Close();
		}

		static string Hash(string text) => Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(text)));

		public void Dispose() => listener.Close();
	}
}
