// A stand-in for the game's high-score web server. It listens on 127.0.0.1 (port from its first
// argument) and answers display.php?page=N with that page of the scores file beside it (a name and
// a score a line, highest first; ten rows a page, rank counted from 1), rows "rank<&&>name<&&>score"
// joined by "<%%>", and an empty body past the last page. The request line may carry the absolute
// address that a proxied request has.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public static class ScoreServer
{
    const int RowsPerPage = 10;

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        string scores = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "scores.txt");
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Score server on http://127.0.0.1:" + port + "/ serving " + scores);
        Serve(listener, scores).Wait();
    }

    public static async Task Serve(TcpListener listener, string scoresFile)
    {
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Answer(client, scoresFile));
        }
    }

    static void Answer(TcpClient client, string scoresFile)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine() ?? "";
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string[] parts = requestLine.Split(' ');
            string target = parts.Length > 1 ? parts[1] : "";
            Match page = Regex.Match(target, @"[?&]page=(\d+)");
            string status = "200 OK", body = "";
            if (!target.Split('?')[0].EndsWith("/display.php")) status = "404 Not Found";
            else body = Page(scoresFile, page.Success ? int.Parse(page.Groups[1].Value) : 0);
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }
    }

    /// <summary>Page N (from 0) of the table; empty past the last page.</summary>
    public static string Page(string scoresFile, int page)
    {
        string[] lines = File.ReadAllLines(scoresFile).Where(l => l.Trim() != "").ToArray();
        return string.Join("<%%>", lines.Select((line, i) => (line: line.Trim(), rank: i + 1))
            .Skip(page * RowsPerPage).Take(RowsPerPage)
            .Select(r => r.rank + "<&&>" + r.line.Substring(0, r.line.LastIndexOf(' ')) + "<&&>" + r.line.Substring(r.line.LastIndexOf(' ') + 1)));
    }
}
