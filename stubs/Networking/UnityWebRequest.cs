// Stand-in for UnityEngine.Networking's UnityWebRequest and UnityWebRequestAsyncOperation: sends a
// real HTTP request with HttpClient on a background task and finishes the operation on the player
// loop's next frame after the answer arrives, so a coroutine yielding on it resumes then.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Stubs.Services;

namespace UnityEngine.Networking {
  public class UnityWebRequest : IDisposable {
    public const string kHttpVerbGET = "GET";
    public const string kHttpVerbPOST = "POST";

    // Own setting: a host name found in a request URL -> what to send to instead. The value is
    // "host:port" (sent over plain http, as the loopback stand-in servers speak) or a full
    // "scheme://host:port". Empty by default, so URLs go where they say.
    public static Dictionary<string, string> host_overrides = new Dictionary<string, string>();

    // Direct connections only (no proxy from the environment): the stand-in talks to services on
    // this machine.
    static readonly HttpClient client = new HttpClient(new SocketsHttpHandler() { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };

    readonly List<KeyValuePair<string, string>> request_headers = new List<KeyValuePair<string, string>>();
    string request_url;
    string request_method = kHttpVerbGET;
    UnityWebRequestAsyncOperation operation;
    bool is_network_error;
    long response_code;
    bool is_disposed;

    public UploadHandler uploadHandler;
    public DownloadHandler downloadHandler;
    // Seconds before the request gives up; 0 waits as long as it takes.
    public int timeout;
    // Kept for the game's settings; HttpClient picks the transfer encoding itself.
    public bool chunkedTransfer;

    public UnityWebRequest() {
    }

    public UnityWebRequest(string url) {
      request_url = url;
    }

    public UnityWebRequest(string url, string method) {
      request_url = url;
      this.method = method;
    }

    public string method {
      get { return request_method; }
      set {
        ThrowIfSent();
        if (string.IsNullOrEmpty(value)) {
          throw new ArgumentException("Cannot set a UnityWebRequest's method to an empty or null string");
        }
        request_method = value.ToUpperInvariant();
      }
    }

    // True when no answer came back at all (no connection, timeout).
    public bool isNetworkError {
      get { return is_network_error; }
    }

    // The answer's HTTP status, 0 until one arrives.
    public long responseCode {
      get { return response_code; }
    }

    public void SetRequestHeader(string name, string value) {
      ThrowIfSent();
      if (string.IsNullOrEmpty(name)) {
        throw new ArgumentException("Cannot set a request header with an empty name");
      }
      request_headers.RemoveAll(header => string.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase));
      request_headers.Add(new KeyValuePair<string, string>(name, value ?? string.Empty));
    }

    // The older name of SendWebRequest.
    public AsyncOperation Send() {
      return SendWebRequest();
    }

    public UnityWebRequestAsyncOperation SendWebRequest() {
      if (is_disposed) {
        throw new ObjectDisposedException("UnityWebRequest");
      }
      if (operation != null) {
        throw new InvalidOperationException("UnityWebRequest has already been sent; create a new one");
      }
      operation = new UnityWebRequestAsyncOperation();

      HttpRequestMessage message;
      try {
        message = BuildMessage();
      } catch (Exception) {
        // A malformed URL fails like an unreachable host, on the next frame.
        ServiceQueue.Post(ServiceQueue.generation, () => Finish(0, null));
        return operation;
      }

      int generation = ServiceQueue.generation;
      int timeout_seconds = timeout;
      ServiceQueue.BeginWork();
      Task.Run(async () => {
        long code = 0;
        byte[] body = null;
        using (CancellationTokenSource cts = timeout_seconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout_seconds)) : new CancellationTokenSource()) {
          try {
            using (HttpResponseMessage response = await client.SendAsync(message, cts.Token).ConfigureAwait(false)) {
              code = (long)response.StatusCode;
              body = await response.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
            }
          } catch (Exception) {
            code = 0;
            body = null;
          } finally {
            message.Dispose();
          }
        }
        ServiceQueue.Post(generation, () => Finish(code, body));
        ServiceQueue.EndWork();
      });
      return operation;
    }

    HttpRequestMessage BuildMessage() {
      Uri target = ResolveUrl(request_url);
      HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(request_method), target);

      string content_type = null;
      foreach (KeyValuePair<string, string> header in request_headers) {
        if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) {
          content_type = header.Value;
        }
      }
      if (uploadHandler != null && uploadHandler.data != null) {
        ByteArrayContent content = new ByteArrayContent(uploadHandler.data);
        string type = content_type ?? uploadHandler.contentType ?? "application/octet-stream";
        content.Headers.ContentType = MediaTypeHeaderValue.Parse(type);
        message.Content = content;
      }
      foreach (KeyValuePair<string, string> header in request_headers) {
        if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) {
          continue;
        }
        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null) {
          message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }
      }
      return message;
    }

    // Applies host_overrides to the URL's host.
    static Uri ResolveUrl(string url) {
      Uri uri = new Uri(url, UriKind.Absolute);
      string replacement;
      if (host_overrides == null || !host_overrides.TryGetValue(uri.Host, out replacement)) {
        return uri;
      }
      Uri to = new Uri(replacement.Contains("://") ? replacement : "http://" + replacement, UriKind.Absolute);
      UriBuilder builder = new UriBuilder(uri);
      builder.Scheme = to.Scheme;
      builder.Host = to.Host;
      builder.Port = to.Port;
      return builder.Uri;
    }

    // Runs on the main thread: publishes the answer and completes the operation.
    void Finish(long code, byte[] body) {
      response_code = code;
      is_network_error = code == 0;
      if (downloadHandler != null && body != null) {
        downloadHandler.receive_body(body);
      }
      operation.mark_done();
    }

    void ThrowIfSent() {
      if (operation != null) {
        throw new InvalidOperationException("UnityWebRequest has already been sent; its settings cannot change");
      }
    }

    public void Dispose() {
      if (is_disposed) {
        return;
      }
      is_disposed = true;
      if (uploadHandler != null) {
        uploadHandler.Dispose();
      }
      if (downloadHandler != null) {
        downloadHandler.Dispose();
      }
    }
  }

  // The operation SendWebRequest returns; done once the request's answer is in.
  public class UnityWebRequestAsyncOperation : AsyncOperation {
    internal UnityWebRequestAsyncOperation() {
    }
  }
}
