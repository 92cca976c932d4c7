// A stand-in for Microsoft SQL Server: a small TDS server for the instance the suite connects to,
// with the SQL Browser (SSRP) answer on UDP. Every statement is translated and run on MariaDB.
//   SqlServer [--port 14330] [--browser-port 1434] [--instance ELNEDOR]
//             [--mariadb "Server=127.0.0.1;Port=3307;User ID=root;Password="] [--c-drive /tmp/elnedor/C]
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

namespace SqlServerStub;

/// <summary>
/// Parses the command-line options into the shared fields, then accepts TCP clients on the loopback
/// address and runs each one on its own Session thread, while a background thread answers SQL
/// Browser requests over UDP.
/// </summary>
static class Program
{
	public static string MariaDb, CDrive, Instance;
	static int port, browserPort;

	static int Main(string[] args)
	{
		var opt = new Dictionary<string, string>
		{
			["--port"] = "14330", ["--browser-port"] = "1434", ["--instance"] = "ELNEDOR",
			["--mariadb"] = "Server=127.0.0.1;Port=3307;User ID=root;Password=", ["--c-drive"] = "/tmp/elnedor/C",
		};
		for (int i = 0; i < args.Length; i++)
		{
			if (!opt.ContainsKey(args[i]) || i + 1 >= args.Length) { Console.Error.WriteLine($"usage: SqlServer {string.Join(" ", opt.Select(o => $"[{o.Key} {o.Value}]"))}"); return 2; }
			opt[args[i]] = args[++i];
		}
		port = int.Parse(opt["--port"]); browserPort = int.Parse(opt["--browser-port"]);
		Instance = opt["--instance"]; CDrive = opt["--c-drive"].TrimEnd('/');
		TdsWriter.ServerName = Environment.MachineName + "\\" + Instance;
		MariaDb = new MySqlConnectionStringBuilder(opt["--mariadb"])
		{
			AllowUserVariables = true, AllowPublicKeyRetrieval = true, SslMode = MySqlSslMode.None, ConvertZeroDateTime = true,
			GuidFormat = MySqlGuidFormat.None, Pooling = false, DefaultCommandTimeout = 0, CharacterSet = "utf8mb4",
		}.ConnectionString;

		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(Browser) { IsBackground = true }.Start();
		Console.WriteLine($"SQL Server stand-in: instance {Instance} on 127.0.0.1:{port}, browser on udp 127.0.0.1:{browserPort}, C: is {CDrive}");
		while (true)
		{
			var client = listener.AcceptTcpClient();
			client.NoDelay = true;
			new Thread(new Session(client).Run) { IsBackground = true }.Start();
		}
	}

	/// <summary>SQL Server Browser: answers CLNT_UCAST_INST (0x04) for our instance and the 0x02/0x03 enumeration requests.</summary>
	static void Browser()
	{
		using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, browserPort));
		while (true)
		{
			var from = new IPEndPoint(IPAddress.Any, 0);
			byte[] req;
			try { req = udp.Receive(ref from); } catch (SocketException) { continue; }
			if (req.Length == 0) continue;
			string asked = Encoding.ASCII.GetString(req, 1, req.Length - 1).TrimEnd('\0');
			if (!(req[0] is 0x02 or 0x03 || (req[0] == 0x04 && asked.Equals(Instance, StringComparison.OrdinalIgnoreCase)))) continue;
			// A real Browser reports the version of the server that is running, but this answer
			// always gives the same fixed version string.
			var data = Encoding.ASCII.GetBytes($"ServerName;{Environment.MachineName};InstanceName;{Instance};IsClustered;No;Version;9.00.1399.06;tcp;{port};;");
			var resp = new byte[3 + data.Length];
			resp[0] = 0x05; resp[1] = (byte)data.Length; resp[2] = (byte)(data.Length >> 8); data.CopyTo(resp, 3);
			udp.Send(resp, resp.Length, from);
			Console.WriteLine($"browser: instance {asked} asked by {from}, answered port {port}");
		}
	}
}
