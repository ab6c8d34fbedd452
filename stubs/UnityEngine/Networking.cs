// Stand-in for UnityEngine.Networking: real HTTP through System.Net.Http.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage request;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        UnityWebRequest(HttpRequestMessage request) { this.request = request; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Get, uri)); }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formFields) });
        }

        public void SetRequestHeader(string name, string value) { request.Headers.TryAddWithoutValidation(name, value); }

        public AsyncOperation Send()
        {
            AsyncOperation op = new AsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.SendAsync(request);
                    isHttpError = (int)response.StatusCode >= 400;
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                }
                catch (HttpRequestException) { isNetworkError = true; }
                op.isDone = true;
            });
            return op;
        }

        public override string ToString() { return "UnityWebRequest " + request.Method + " " + request.RequestUri; }
    }
}
