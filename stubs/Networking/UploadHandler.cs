// Stand-in for UnityEngine.Networking's UploadHandler and UploadHandlerRaw: hold the body bytes a
// UnityWebRequest sends, and the content type to send them with.
using System;

namespace UnityEngine.Networking {
  public class UploadHandler : IDisposable {
    protected byte[] body;
    string content_type;

    public byte[] data {
      get { return body; }
    }

    // The Content-Type used when the request sets no such header itself.
    public string contentType {
      get { return content_type; }
      set { content_type = value; }
    }

    public void Dispose() {
      body = null;
    }
  }

  public sealed class UploadHandlerRaw : UploadHandler {
    public UploadHandlerRaw(byte[] data) {
      body = data == null ? null : (byte[])data.Clone();
    }
  }
}
