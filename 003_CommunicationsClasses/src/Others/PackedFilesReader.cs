using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace CommunicationsClasses.Others
{
    public class PackedFilesReader : IDisposable
    {
        private readonly string _sourceFile;

        private Stream _sourceStream;
        /// <summary>
        /// Starts empty and is replaced by the index Load reads. Item1 is the entry's offset from
        /// the start of the packed file, header included, and Item2 is its length in bytes.
        /// </summary>
        private SerializableDictionary<string, Duple<int, int>> _fileOffsets =
            new SerializableDictionary<string, Duple<int, int>>();
        /// <summary>
        /// Serialises the seek and read pair in GetFile, since both move the one shared stream
        /// position.
        /// </summary>
        private readonly object _streamReadLock = new object();

        /// <summary>
        /// If loading fails, the partly opened stream is disposed and the exception rethrown. The
        /// null check covers a failure while opening the file itself, before the field is set.
        /// </summary>
        public PackedFilesReader(string sourceFile)
        {
            _sourceFile = sourceFile;
            try
            {
                Load();
            }
            catch
            {
                _sourceStream?.Dispose();
                throw;
            }
        }

        private void Load()
        {
            _sourceStream = new ObfuscateStream((Stream)PackedFilesReader.Impl.OpenFile(_sourceFile));

            byte[] size = new byte[4];
            PackedFilesReader.Impl.ReadHeader(_sourceStream, size, 0, 4);
            // For example, a header that decodes to 250 means the index is the next 250 bytes,
            // while entry offsets still count from byte 0 of the file.
            int fileContainsCount = PackedFilesReader.Impl.ToInt32(size, 0);
            byte[] fileContainsData = new byte[fileContainsCount];
            PackedFilesReader.Impl.ReadIndex(_sourceStream, fileContainsData, 0, fileContainsCount);

            var ms = new MemoryStream(fileContainsData);
            try
            {
                var serializer = new DataContractSerializer((Type)PackedFilesReader.Impl.TypeFromHandle(typeof(SerializableDictionary<string, Duple<int, int>>).TypeHandle));
                _fileOffsets = (SerializableDictionary<string, Duple<int, int>>)PackedFilesReader.Impl.ReadObject(serializer, ms);
            }
            finally
            {
                if (ms != null)
                    PackedFilesReader.Impl.DisposeObject(ms);
            }
        }

        public Stream GetFile(string name)
        {
            return (Stream)PackedFilesReader.Impl.GetFile(this, name);
        }

        public void Dispose()
        {
            PackedFilesReader.Impl.Dispose(this);
        }

        internal class Impl
        {
            public Impl() { }
            internal static object OpenFile(string path) { return System.IO.File.OpenRead(path); }
            internal static int ReadHeader(object stream, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] buffer, int offset, int count) { return ((System.IO.Stream)stream).Read(buffer, offset, count); }
            internal static int ToInt32(byte[] bytes, int startIndex) { return System.BitConverter.ToInt32(bytes, startIndex); }
            internal static int ReadIndex(object stream, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] buffer, int offset, int count) { return ((System.IO.Stream)stream).Read(buffer, offset, count); }
            internal static object TypeFromHandle(System.RuntimeTypeHandle handle) { return System.Type.GetTypeFromHandle(handle); }
            internal static object ReadObject(object serializer, object stream) { return ((System.Runtime.Serialization.XmlObjectSerializer)serializer).ReadObject((System.IO.Stream)stream); }
            internal static void DisposeObject(object disposable) { ((System.IDisposable)disposable).Dispose(); }
            internal static void EnterLock(object lockObject, ref bool lockTaken) { System.Threading.Monitor.Enter(lockObject, ref lockTaken); }
            internal static string ToLower(object text) { return ((string)text).ToLower(); }
            internal static string Concat(string first, string second) { return first + second; }
            internal static long Seek(object stream, long offset, System.IO.SeekOrigin origin) { return ((System.IO.Stream)stream).Seek(offset, origin); }
            internal static int ReadFile(object stream, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] buffer, int offset, int count) { return ((System.IO.Stream)stream).Read(buffer, offset, count); }
            internal static void SetPosition(object stream, long position) { ((System.IO.Stream)stream).Position = position; }
            internal static void ExitLock(object lockObject) { System.Threading.Monitor.Exit(lockObject); }
            internal static void DisposeStream(object stream) { ((System.IO.Stream)stream).Dispose(); }

            /// <summary>
            /// Lower-cases the requested name with the current culture and looks it up as is, so a
            /// lookup matches only keys stored in lower case. A missing name throws
            /// ArgumentException with the name appended to its message. For an entry (1000, 64),
            /// the stream is positioned at byte 1000 and 64 bytes are copied. The returned stream
            /// is independent of the reader and belongs to the caller.
            /// </summary>
            internal static object GetFile(object reader, string x)
            {
                lock ((((PackedFilesReader)reader)._streamReadLock))
                {
                    x = PackedFilesReader.Impl.ToLower(x);
                    if (!((PackedFilesReader)reader)._fileOffsets.ContainsKey(x))
                        throw new ArgumentException(PackedFilesReader.Impl.Concat((string)g.cn(), x));
                    Duple<int, int> duple = ((PackedFilesReader)reader)._fileOffsets[x];
                    byte[] buffer = new byte[duple.Item2];
                    PackedFilesReader.Impl.Seek(((PackedFilesReader)reader)._sourceStream, duple.Item1, System.IO.SeekOrigin.Begin);
                    PackedFilesReader.Impl.ReadFile(((PackedFilesReader)reader)._sourceStream, buffer, 0, duple.Item2);
                    var file = new MemoryStream(buffer);
                    PackedFilesReader.Impl.SetPosition(file, 0L);
                    return file;
                }
            }

            /// <summary>
            /// Disposes the stream chain, which also closes the file; a later GetFile then fails
            /// when it seeks the closed stream.
            /// </summary>
            internal static void Dispose(object reader) { PackedFilesReader.Impl.DisposeStream(((PackedFilesReader)reader)._sourceStream); }
        }
    }
}
