// Stand-in for the game's server: answers WWWManager's PvP opponent requests over HTTP on
// 127.0.0.1, from a few users of its own.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace GameServer
{
	public class PvPServer
	{
		readonly HttpListener listener = new HttpListener();
		readonly Random random = new Random();

		// Fields named as in the game's UserData, and the PvP type the user plays.
		class User
		{
			public string name, pvpType;
			public int slotCount = 5;
			public int[] units;
		}

		readonly User[] users =
		{
			new User { name = "Arthur", pvpType = "PVP5", units = new[] { 12, 9, 15, 8, 11 } },
			new User { name = "Merlin", pvpType = "PVP5", units = new[] { 20, 7, 8, 10, 10 } },
		};

		public PvPServer(int port)
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			Task.Run(Serve);
		}

		public void Stop() { listener.Stop(); }

		// GET /opponent?pvpType=PVP5 answers one user of that type at random, or null.
		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				string pvpType = context.Request.QueryString["pvpType"];
				User[] found = users.Where(u => u.pvpType == pvpType).ToArray();
				User answer = found.Length > 0 ? found[random.Next(found.Length)] : null;
				byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
				context.Response.ContentType = "application/json";
				await context.Response.OutputStream.WriteAsync(body);
				context.Response.Close();
			}
		}
	}
}
