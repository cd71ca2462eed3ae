using System.IO;
using System.Runtime.InteropServices;

namespace StreamCopy {
internal class StreamCopier {
  public static void CopyTo(Stream input, Stream output)
  {
   StreamCopier.Helper.Copy(input, output);
  }
    internal class Helper
    {
     public Helper() { }
      internal static void Write(object a, byte[] b, int c, int d) { ((Stream)a).Write(b, c, d); }
      internal static int Read2(object a, [In, Out] byte[] b, int c, int d) { return ((Stream)a).Read(b, c, d); }
      internal static void Copy(object s, object t)
      {
        byte[] buffer = new byte[16384];
        int count;
        // Read returns 0 only at end of stream, which ends the loop; a short read writes just
        // count bytes.
        while ((count = Read2(s, buffer, 0, buffer.Length)) > 0)
        {
          Write(t, buffer, 0, count);
        }
      }
    }
}
}
