/*
 * Wraps another stream and XORs every byte with one constant key on the way in and on the way out,
 * passing all other operations straight to the wrapped stream. XOR with the same key undoes
 * itself, so bytes written through one instance come back unchanged when read through another over
 * the same data. The key does not depend on position, so seeking and Position on the wrapped
 * stream stay valid. Disposing the wrapper with disposing set also disposes the wrapped stream, so
 * the wrapper owns it.
 */
using System.IO;

namespace CommunicationsClasses.Others
{
    public class ObfuscateStream : Stream
    {
        /// <summary>
        /// Applied to every byte at every position. Reading and writing must use the same value, or
        /// the data comes back altered.
        /// </summary>
        private const byte XorKey = 151;

        /// <summary>
        /// Must not be null, since every member dereferences it.
        /// </summary>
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

        /// <summary>
        /// Position maps one to one onto the wrapped stream, because masking never changes the byte
        /// count.
        /// </summary>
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
            /// <summary>
            /// The helpers from here down to the owner-based methods act on any Stream passed as
            /// object, casting it back first.
            /// </summary>
            internal static void FlushStream(object stream) { ((System.IO.Stream)stream).Flush(); }
            internal static long SeekStream(object stream, long offset, System.IO.SeekOrigin origin) { return ((System.IO.Stream)stream).Seek(offset, origin); }
            internal static void SetStreamLength(object stream, long value) { ((System.IO.Stream)stream).SetLength(value); }
            internal static int ReadStream(object stream, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] buffer, int offset, int count) { return ((System.IO.Stream)stream).Read(buffer, offset, count); }
            internal static void WriteStream(object stream, byte[] buffer, int offset, int count) { ((System.IO.Stream)stream).Write(buffer, offset, count); }
            internal static bool StreamCanRead(object stream) { return ((System.IO.Stream)stream).CanRead; }
            internal static bool StreamCanSeek(object stream) { return ((System.IO.Stream)stream).CanSeek; }
            internal static bool StreamCanWrite(object stream) { return ((System.IO.Stream)stream).CanWrite; }
            internal static long StreamLength(object stream) { return ((System.IO.Stream)stream).Length; }
            internal static long StreamPosition(object stream) { return ((System.IO.Stream)stream).Position; }
            internal static void SetStreamPosition(object stream, long value) { ((System.IO.Stream)stream).Position = value; }
            internal static void DisposeStream(object stream) { ((System.IO.Stream)stream).Dispose(); }
            internal static void Flush(object owner) { ObfuscateStream.Impl.FlushStream(((ObfuscateStream)owner)._destination); }
            internal static long Seek(object owner, long offset, System.IO.SeekOrigin origin) { return ObfuscateStream.Impl.SeekStream(((ObfuscateStream)owner)._destination, offset, origin); }
            internal static void SetLength(object owner, long value) { ObfuscateStream.Impl.SetStreamLength(((ObfuscateStream)owner)._destination, value); }
            /// <summary>
            /// Reads into a scratch buffer the size of target, at the same offset, then unmasks
            /// only the bytes actually read into the same positions of target. At end of stream the
            /// read returns 0 and target is left untouched. For example, offset 4 and a 3-byte read
            /// change only target[4] through target[6].
            /// </summary>
            internal static int Read(object owner, byte[] target, int offset, int count)
            {
                byte[] buffer = new byte[target.Length];
                int num = ObfuscateStream.Impl.ReadStream(((ObfuscateStream)owner)._destination, buffer, offset, count);
                for (int index = offset; index < offset + num; ++index)
                    target[index] = (byte)(buffer[index] ^ XorKey);
                return num;
            }

            /// <summary>
            /// Masks a copy of the whole source array, leaving the caller's buffer unchanged, then
            /// writes only the requested range of that copy. Bytes outside offset and count are
            /// masked but never written.
            /// </summary>
            internal static void Write(object owner, byte[] source, int offset, int count)
            {
                byte[] buffer = new byte[source.Length];
                for (int index = 0; index < source.Length; ++index)
                    buffer[index] = (byte)(source[index] ^ XorKey);
                ObfuscateStream.Impl.WriteStream(((ObfuscateStream)owner)._destination, buffer, offset, count);
            }

            internal static bool CanRead(object owner) { return ObfuscateStream.Impl.StreamCanRead(((ObfuscateStream)owner)._destination); }
            internal static bool CanSeek(object owner) { return ObfuscateStream.Impl.StreamCanSeek(((ObfuscateStream)owner)._destination); }
            internal static bool CanWrite(object owner) { return ObfuscateStream.Impl.StreamCanWrite(((ObfuscateStream)owner)._destination); }
            internal static long Length(object owner) { return ObfuscateStream.Impl.StreamLength(((ObfuscateStream)owner)._destination); }
            internal static long GetPosition(object owner) { return ObfuscateStream.Impl.StreamPosition(((ObfuscateStream)owner)._destination); }
            internal static void SetPosition(object owner, long value) { ObfuscateStream.Impl.SetStreamPosition(((ObfuscateStream)owner)._destination, value); }
            /// <summary>
            /// A call with disposing false leaves the wrapped stream alone; only an explicit
            /// Dispose closes it.
            /// </summary>
            internal static void Dispose(object owner, bool disposing) { if (!disposing) return; ObfuscateStream.Impl.DisposeStream(((ObfuscateStream)owner)._destination); }
        }
    }
}
