// Stand-in for the OpenGDPR endpoint that clear data posts its erasure request to: checks the key and the body, records each request in a file.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GdprServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1], "gdpr-requests.log");
            Console.WriteLine("OpenGDPR stand-in on http://localhost:" + args[0] + "/opengdpr-request, requests go to gdpr-requests.log");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string key, string log)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    Answer(listener.GetContext(), key, log);
                }
            });
            return listener;
        }

        static void Answer(HttpListenerContext context, string key, string log)
        {
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.StatusCode = Check(context.Request, body, key);
            if (context.Response.StatusCode == 201)
            {
                string id = Guid.NewGuid().ToString();
                File.AppendAllText(log, id + " " + body + Environment.NewLine);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"subject_request_id\":\"" + id + "\"}"));
            }
            context.Response.Close();
        }

        static int Check(HttpListenerRequest request, string body, string key)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/opengdpr-request")
            {
                return 404;
            }
            if (request.Headers["x-api-key"] != key)
            {
                return 401;
            }
            try
            {
                JsonElement json = JsonDocument.Parse(body).RootElement;
                return json.GetProperty("subject_request_type").GetString() == "erasure" && !string.IsNullOrEmpty(json.GetProperty("hbi_user_id").GetString()) ? 201 : 400;
            }
            catch (Exception)
            {
                return 400;
            }
        }
    }
}
