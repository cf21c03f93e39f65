// Stand-in for the game's server, which is not rebuilt: a plain console program on 127.0.0.1 that
// serves the corpse list from a text file ("x,y" a line) and keeps each switch posted to it.
// Start: dotnet run --project stubs/GameServer -- PORT CORPSEFILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string corpsefile;
    /// <summary>Each switch posted, in turn.</summary>
    public readonly List<int> switches = new List<int>();

    public GameServer(int port, string corpsefile)
    {
        this.corpsefile = corpsefile;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string reply = "";
        int status = 200;
        if (request.Url.AbsolutePath == "/corpses" && request.HttpMethod == "GET")
        {
            reply = File.ReadAllText(corpsefile);
        }
        else if (request.Url.AbsolutePath == "/switch" && request.HttpMethod == "POST")
        {
            string body = new StreamReader(request.InputStream).ReadToEnd();
            string value = null;
            foreach (string pair in body.Split('&'))
            {
                string[] field = pair.Split('=');
                if (field.Length == 2 && field[0] == "switch") value = WebUtility.UrlDecode(field[1]);
            }
            if (int.TryParse(value, out int n))
            {
                lock (switches) switches.Add(n);
                reply = "saved";
            }
            else
            {
                status = 400;
            }
        }
        else
        {
            status = 404;
        }
        Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + status);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(reply);
        context.Response.StatusCode = status;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static void Main(string[] args)
    {
        GameServer server = new GameServer(int.Parse(args[0]), args[1]);
        server.Start();
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
