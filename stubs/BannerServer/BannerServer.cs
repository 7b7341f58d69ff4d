// Stand-in for the banner server that StartBanner downloads its list and images from. The game
// reaches it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT), so the banner address in the
// game stays as it is: every request is answered from the served folder by its path, whatever host
// it names.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class BannerServer
{
    /// <summary>BannerServer [PORT [FOLDER]]: port 8080 and the www folder beside the program by default.</summary>
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        string root = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "www");
        Start(root, port);
        Console.WriteLine("Serving " + root + " on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static TcpListener Start(string root, int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(client, Path.GetFullPath(root)));
            }
        });
        return listener;
    }

    static void Answer(TcpClient client, string root)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            if (request.Length < 2) return;
            string target = request[1];
            string path = Uri.UnescapeDataString(target.StartsWith("http://") ? new Uri(target).AbsolutePath : target.Split('?')[0]);
            string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
            bool found = file.StartsWith(root) && File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
            string type = file.EndsWith(".png") ? "image/png" : "text/plain; charset=utf-8";
            var head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: " + type
                + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
            Console.WriteLine(request[0] + " " + target + " -> " + (found ? 200 : 404));
        }
    }
}
