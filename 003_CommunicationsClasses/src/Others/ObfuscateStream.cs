using System.IO;

namespace CommunicationsClasses.Others
{
    public class ObfuscateStream : Stream
    {
        private const byte XorKey = 151;

        private readonly Stream _destination;

        public ObfuscateStream(Stream dest)
        {
            _destination = dest;
        }

        public override void Flush()
        {
            ObfuscateStream.Impl.Flush(this);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return ObfuscateStream.Impl.Seek(this, offset, origin);
        }

        public override void SetLength(long value)
        {
            ObfuscateStream.Impl.SetLength(this, value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return ObfuscateStream.Impl.Read(this, buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            ObfuscateStream.Impl.Write(this, buffer, offset, count);
        }

        public override bool CanRead
        {
            get { return ObfuscateStream.Impl.CanRead(this); }
        }

        public override bool CanSeek
        {
            get { return ObfuscateStream.Impl.CanSeek(this); }
        }

        public override bool CanWrite
        {
            get { return ObfuscateStream.Impl.CanWrite(this); }
        }

        public override long Length
        {
            get { return ObfuscateStream.Impl.Length(this); }
        }

        public override long Position
        {
            get
            {
                return ObfuscateStream.Impl.GetPosition(this);
            }
            set
            {
                ObfuscateStream.Impl.SetPosition(this, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            ObfuscateStream.Impl.Dispose(this, disposing);
        }

        internal class Impl
        {
            public Impl() { }
            internal static void FlushStream(object e) { ((System.IO.Stream)e).Flush(); }
            internal static long SeekStream(object e, long x, System.IO.SeekOrigin y) { return ((System.IO.Stream)e).Seek(x, y); }
            internal static void SetStreamLength(object e, long x) { ((System.IO.Stream)e).SetLength(x); }
            internal static int ReadStream(object e, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] x, int y, int ac) { return ((System.IO.Stream)e).Read(x, y, ac); }
            internal static void WriteStream(object e, byte[] x, int y, int ac) { ((System.IO.Stream)e).Write(x, y, ac); }
            internal static bool StreamCanRead(object e) { return ((System.IO.Stream)e).CanRead; }
            internal static bool StreamCanSeek(object e) { return ((System.IO.Stream)e).CanSeek; }
            internal static bool StreamCanWrite(object e) { return ((System.IO.Stream)e).CanWrite; }
            internal static long StreamLength(object e) { return ((System.IO.Stream)e).Length; }
            internal static long StreamPosition(object e) { return ((System.IO.Stream)e).Position; }
            internal static void SetStreamPosition(object e, long x) { ((System.IO.Stream)e).Position = x; }
            internal static void DisposeStream(object e) { ((System.IO.Stream)e).Dispose(); }
            internal static void Flush(object e) { ObfuscateStream.Impl.FlushStream(((ObfuscateStream)e)._destination); }
            internal static long Seek(object e, long x, System.IO.SeekOrigin y) { return ObfuscateStream.Impl.SeekStream(((ObfuscateStream)e)._destination, x, y); }
            internal static void SetLength(object e, long x) { ObfuscateStream.Impl.SetStreamLength(((ObfuscateStream)e)._destination, x); }
            internal static int Read(object e, byte[] x, int y, int ac)
            {
                byte[] buffer = new byte[x.Length];
                int num = ObfuscateStream.Impl.ReadStream(((ObfuscateStream)e)._destination, buffer, y, ac);
                for (int index = y; index < y + num; ++index)
                    x[index] = (byte)(buffer[index] ^ XorKey);
                return num;
            }

            internal static void Write(object e, byte[] x, int y, int ac)
            {
                byte[] buffer = new byte[x.Length];
                for (int index = 0; index < x.Length; ++index)
                    buffer[index] = (byte)(x[index] ^ XorKey);
                ObfuscateStream.Impl.WriteStream(((ObfuscateStream)e)._destination, buffer, y, ac);
            }

            internal static bool CanRead(object e) { return ObfuscateStream.Impl.StreamCanRead(((ObfuscateStream)e)._destination); }
            internal static bool CanSeek(object e) { return ObfuscateStream.Impl.StreamCanSeek(((ObfuscateStream)e)._destination); }
            internal static bool CanWrite(object e) { return ObfuscateStream.Impl.StreamCanWrite(((ObfuscateStream)e)._destination); }
            internal static long Length(object e) { return ObfuscateStream.Impl.StreamLength(((ObfuscateStream)e)._destination); }
            internal static long GetPosition(object e) { return ObfuscateStream.Impl.StreamPosition(((ObfuscateStream)e)._destination); }
            internal static void SetPosition(object e, long x) { ObfuscateStream.Impl.SetStreamPosition(((ObfuscateStream)e)._destination, x); }
            internal static void Dispose(object e, bool x) { if (!x) return; ObfuscateStream.Impl.DisposeStream(((ObfuscateStream)e)._destination); }
        }
    }
}
