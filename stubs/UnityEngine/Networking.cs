// Stand-in for UnityEngine.Networking's UnityWebRequest (a real HTTP request over System.Net.Http) and SystemInfo's device id.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>
        /// Returns the machine name, which several devices can share, rather than Unity's
        /// per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage message;
        Task<HttpResponseMessage> response;

        UnityWebRequest(HttpRequestMessage message)
        {
            this.message = message;
        }

        public long responseCode => response != null && response.IsCompletedSuccessfully ? (long)response.Result.StatusCode : 0;

        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new StringContent(postData, Encoding.UTF8, contentType) });
        }

        public void SetRequestHeader(string name, string value) => message.Headers.Add(name, value);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            response = client.SendAsync(message);
            response.ContinueWith(t => op.Complete());
            return op;
        }

        public void Dispose() => message.Dispose();
    }
}
