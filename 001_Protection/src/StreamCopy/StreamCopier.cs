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
      internal static void Write(Stream stream, byte[] buffer, int offset, int count) { stream.Write(buffer, offset, count); }
      internal static int Read(Stream stream, [In, Out] byte[] buffer, int offset, int count) { return stream.Read(buffer, offset, count); }
      internal static void Copy(Stream input, Stream output)
      {
        byte[] buffer = new byte[16384];
        int count;
        // Read returns 0 only at end of stream, which ends the loop; a short read writes just
        // count bytes.
        while ((count = Read(input, buffer, 0, buffer.Length)) > 0)
        {
          Write(output, buffer, 0, count);
        }
      }
    }
}
}
