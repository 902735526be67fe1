// Stand-in for the ranking server the app uploads hearts to and reads its hot and rank lists from (putrecords.php, getg.php). Not the real server.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace RankServer
{
	public class RankServer
	{
		class Record
		{
			public string Pic;
			public int Hearts;
			public DateTime Stamp;
		}

		readonly List<string> items = new List<string>();
		readonly Dictionary<string, List<Record>> records = new Dictionary<string, List<Record>>();
		readonly object gate = new object();
		HttpListener listener;

		public RankServer(string xmlPath)
		{
			foreach (XElement str in XDocument.Load(xmlPath).Root.Elements("str"))
			{
				items.Add(((string)str.Element("spriteName") ?? "").Trim());
			}
		}

		public string Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			string prefix = "http://127.0.0.1:" + port + "/MCSNS/";
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			HttpListener own = listener;
			Thread thread = new Thread(() => Serve(own));
			thread.IsBackground = true;
			thread.Start();
			return prefix;
		}

		public void Stop()
		{
			if (listener != null)
			{
				listener.Close();
				listener = null;
			}
		}

		void Serve(HttpListener own)
		{
			while (own.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = own.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string page = context.Request.Url.AbsolutePath;
				page = page.Substring(page.LastIndexOf('/') + 1);
				string answer = page == "putrecords.php" ? PutRecords(context.Request)
					: page == "getg.php" ? GetG(context.Request)
					: null;
				int status = answer == null ? 404 : 200;
				context.Response.StatusCode = status;
				context.Response.ContentType = "text/plain; charset=utf-8";
				byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		string PutRecords(HttpListenerRequest request)
		{
			string[] pics = (request.QueryString["pic"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
			string[] hearts = (request.QueryString["heart"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
			List<Record> list = new List<Record>();
			for (int i = 0; i < pics.Length && i < hearts.Length; i++)
			{
				list.Add(new Record { Pic = pics[i].Trim(), Hearts = int.Parse(hearts[i].Trim()), Stamp = DateTime.Now });
			}
			lock (gate)
			{
				records[request.QueryString["user"] ?? ""] = list;
			}
			return "1";
		}

		string GetG(HttpListenerRequest request)
		{
			int limit = int.Parse(request.QueryString["limit"] ?? "0");
			string flag = request.QueryString["flag"] ?? "T";
			DateTime now = DateTime.Now;
			Dictionary<string, int> sums = new Dictionary<string, int>();
			lock (gate)
			{
				foreach (Record record in records.Values.SelectMany(list => list))
				{
					bool inside = flag == "M" ? record.Stamp.Year == now.Year && record.Stamp.Month == now.Month
						: flag == "W" ? record.Stamp >= now.AddDays(-7)
						: flag == "D" ? record.Stamp.Date == now.Date
						: true;
					if (inside)
					{
						sums[record.Pic] = sums.GetValueOrDefault(record.Pic) + record.Hearts;
					}
				}
			}
			List<string> pairs = items.OrderByDescending(id => sums.GetValueOrDefault(id))
				.Take(Math.Max(limit, 0))
				.Select(id => id + "," + sums.GetValueOrDefault(id)).ToList();
			return pairs.Count + (pairs.Count > 0 ? " " + string.Join(" ", pairs) : "");
		}

		static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			string xmlPath = args.Length > 1 ? args[1] : FindEnglishContent();
			RankServer server = new RankServer(xmlPath);
			Console.WriteLine("rank server stand-in listening on " + server.Start(port));
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		static string FindEnglishContent()
		{
			string relative = Path.Combine("src", "Resources", "contentsStringsEnglish.xml");
			for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, relative);
				if (File.Exists(candidate))
				{
					return candidate;
				}
			}
			throw new FileNotFoundException("could not find " + relative + " above " + AppContext.BaseDirectory);
		}
	}
}
