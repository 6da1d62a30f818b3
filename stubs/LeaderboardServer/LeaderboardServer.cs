// Stand-in for the leaderboard's server script getScores.php: answers its query from a text table on 127.0.0.1.
// The table's first line names the columns; then one row a line, fields split by ';'.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class LeaderboardServer {
	// dotnet run --project stubs/LeaderboardServer -- PORT TABLE
	public static void Main (string[] args) {
		Start(int.Parse(args[0]), args[1]);
		Console.WriteLine("getScores.php on http://127.0.0.1:" + args[0] + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public static void Start (int port, string table) {
		string[] lines = File.ReadAllLines(table).Where(line => line != "").ToArray();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() => Serve(listener, lines));
	}

	static async Task Serve (HttpListener listener, string[] lines) {
		while (listener.IsListening) {
			HttpListenerContext context = await listener.GetContextAsync();
			bool found = context.Request.Url.AbsolutePath.EndsWith("getScores.php");
			byte[] body = Encoding.UTF8.GetBytes(found ? Answer(lines, context.Request.QueryString) : "");
			context.Response.StatusCode = found ? 200 : 404;
			context.Response.OutputStream.Write(body);
			context.Response.Close();
		}
	}

	// Rows joined by '\' and fields by ';'; empty when no row is left or a column is unknown.
	static string Answer (string[] lines, NameValueCollection query) {
		string[] columns = lines[0].Split(';');
		IEnumerable<string[]> rows = lines.Skip(1).Select(line => line.Split(';'));
		// Each condition is column----value~, for the column=value the scripts ask.
		foreach (string condition in Items(query["conditions"])) {
			string[] pair = condition.Split("----", 2);
			int column = Array.IndexOf(columns, pair[0]);
			if (column < 0) return "";
			string value = pair.Length > 1 ? pair[1] : "";
			rows = rows.Where(row => row[column] == value);
		}
		if (!string.IsNullOrEmpty(query["sort"])) {
			int column = Array.IndexOf(columns, query["sort"]);
			if (column < 0) return "";
			Comparer<string> order = Comparer<string>.Create(Compare);
			rows = query["direction"] == "DESC" ? rows.OrderByDescending(row => row[column], order) : rows.OrderBy(row => row[column], order);
		}
		int start, limit;
		rows = rows.Skip(int.TryParse(query["start"], out start) ? start : 0).Take(int.TryParse(query["limit"], out limit) ? limit : int.MaxValue);
		List<int> kept = Enumerable.Range(0, columns.Length).ToList();
		foreach (string exclude in Items(query["exclude"])) {
			int column = Array.IndexOf(columns, exclude);
			if (column < 0) return "";
			kept.Remove(column);
		}
		return string.Join("\\", rows.Select(row => string.Join(";", kept.Select(column => row[column]))));
	}

	// Conditions and exclusions each end in '~'.
	static string[] Items (string list) {
		return (list ?? "").Split('~', StringSplitOptions.RemoveEmptyEntries);
	}

	// Numbers compare as numbers, the rest as text.
	static int Compare (string a, string b) {
		double x, y;
		if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out x) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out y)) return x.CompareTo(y);
		return string.CompareOrdinal(a, b);
	}
}
