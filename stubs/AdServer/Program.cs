// Stand-in for the game's ad-config server: answers the two URLs ServerConfig calls,
// http://config.example/advertise/getcountry and http://ads.example/advertise/advlist?appid=76&country=..,
// which reach it through http_proxy (the request line then carries the game's absolute URL).
// Usage: AdServer [port [advlist.json path]]   (port else env AD_SERVER_PORT, else 8765; path else advlist.json in the current folder)
using System;
using System.IO;
using System.Net;
using System.Text;

string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("AD_SERVER_PORT");
int port = string.IsNullOrEmpty(portText) ? 8765 : int.Parse(portText);
string advlistPath = args.Length > 1 ? args[1] : "advlist.json";

var listener = new HttpListener();
// "+" accepts any Host: proxied requests name the game's hosts, not 127.0.0.1.
listener.Prefixes.Add("http://+:" + port + "/");
listener.Start();
Console.WriteLine("AdServer listening on http://127.0.0.1:" + port);

while (true)
{
    HttpListenerContext ctx = listener.GetContext();
    string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
    string body = null;
    if (path == "/advertise/getcountry")
        body = "{\"country_code\": \"US\"}";
    else if (path == "/advertise/advlist")
        body = File.ReadAllText(advlistPath); // read per request, so edits apply at once
    ctx.Response.StatusCode = body == null ? 404 : 200;
    byte[] bytes = Encoding.UTF8.GetBytes(body ?? "{\"error\": \"not found\"}");
    ctx.Response.ContentType = "application/json; charset=utf-8";
    ctx.Response.ContentLength64 = bytes.Length;
    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
    ctx.Response.Close();
    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + ctx.Request.HttpMethod + " " + ctx.Request.RawUrl + " -> " + ctx.Response.StatusCode);
}
