// Stand-in for UnityEngine.Networking's DownloadHandler and DownloadHandlerBuffer: keep the body a
// UnityWebRequest received, as bytes and as UTF-8 text.
using System;
using System.Text;

namespace UnityEngine.Networking {
  public class DownloadHandler : IDisposable {
    byte[] received;

    public string text {
      get { return received == null ? null : Encoding.UTF8.GetString(received); }
    }

    // Called by the request on the main thread once the whole answer is in.
    internal void receive_body(byte[] bytes) {
      received = bytes ?? new byte[0];
    }

    public void Dispose() {
      received = null;
    }
  }

  public sealed class DownloadHandlerBuffer : DownloadHandler {
  }
}
