/*
 * Stand-in for UnityWebRequest, written for this project's scripts: the request really goes out
 * over HTTP (HttpClient) in the background, and the engine's loop marks SendWebRequest's operation
 * done at the end of the frame it was sent in. For https the server certificate's bytes go to the
 * request's certificateHandler, and a refusal fails the request. Not Unity's code.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Security;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] payload;

        public void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; }

        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class CertificateHandler : IDisposable
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) { return false; }

        internal bool Accepts(byte[] certificateData) { return ValidateCertificate(certificateData); }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError,
        }

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public CertificateHandler certificateHandler { get; set; }
        public Result result { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        /// <summary>
        /// Calling this a second time sends the request again in this stub, while Unity throws an
        /// InvalidOperationException once a request has been sent.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            result = Result.InProgress;
            Engine.AwaitRequest(Task.Run(async () =>
            {
                try
                {
                    await Send();
                }
                catch (Exception e)
                {
                    result = Result.ConnectionError;
                    error = e.GetBaseException().Message;
                }
            }), op);
            return op;
        }

        async Task Send()
        {
            var handler = new HttpClientHandler();
            handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) =>
                certificateHandler != null ? certificateHandler.Accepts(certificate.GetRawCertData()) : errors == SslPolicyErrors.None;
            using (var client = new HttpClient(handler))
            using (var request = new HttpRequestMessage(new HttpMethod(method), url))
            {
                if (uploadHandler != null)
                    request.Content = new ByteArrayContent(uploadHandler.payload ?? new byte[0]);
                foreach (var header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (var response = await client.SendAsync(request))
                {
                    responseCode = (long)response.StatusCode;
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null)
                        downloadHandler.data = body;
                    result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    if (!response.IsSuccessStatusCode)
                        error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
        }

        /// <summary>
        /// All three handlers are always disposed here, unlike Unity, whose
        /// disposeUploadHandlerOnDispose, disposeDownloadHandlerOnDispose and
        /// disposeCertificateHandlerOnDispose flags can keep one.
        /// </summary>
        public void Dispose()
        {
            uploadHandler?.Dispose();
            downloadHandler?.Dispose();
            certificateHandler?.Dispose();
        }
    }
}
