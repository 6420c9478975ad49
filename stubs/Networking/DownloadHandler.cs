// Stand-in for UnityEngine.Networking's DownloadHandler and DownloadHandlerBuffer: keep the body a
// UnityWebRequest received, as bytes and as UTF-8 text.
using System;
using System.Text;

namespace UnityEngine.Networking {
  public class DownloadHandler : IDisposable {
    byte[] received;
    bool is_done;

    public bool isDone {
      get { return is_done; }
    }

    public byte[] data {
      get { return received; }
    }

    public string text {
      get { return received == null ? null : Encoding.UTF8.GetString(received); }
    }

    // Called by the request on the main thread once the whole answer is in.
    internal void receive_body(byte[] bytes) {
      received = bytes ?? new byte[0];
      is_done = true;
    }

    public void Dispose() {
      received = null;
    }
  }

  public sealed class DownloadHandlerBuffer : DownloadHandler {
  }
}
