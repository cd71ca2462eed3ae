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
        private SerializableDictionary<string, Duple<int, int>> _fileOffsets =
            new SerializableDictionary<string, Duple<int, int>>();
        private readonly object _streamReadLock = new object();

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
            internal static object OpenFile(string e) { return System.IO.File.OpenRead(e); }
            internal static int ReadHeader(object e, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] x, int y, int ac) { return ((System.IO.Stream)e).Read(x, y, ac); }
            internal static int ToInt32(byte[] e, int x) { return System.BitConverter.ToInt32(e, x); }
            internal static int ReadIndex(object e, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] x, int y, int ac) { return ((System.IO.Stream)e).Read(x, y, ac); }
            internal static object TypeFromHandle(System.RuntimeTypeHandle e) { return System.Type.GetTypeFromHandle(e); }
            internal static object ReadObject(object e, object x) { return ((System.Runtime.Serialization.XmlObjectSerializer)e).ReadObject((System.IO.Stream)x); }
            internal static void DisposeObject(object e) { ((System.IDisposable)e).Dispose(); }
            internal static void EnterLock(object e, ref bool x) { System.Threading.Monitor.Enter(e, ref x); }
            internal static string ToLower(object e) { return ((string)e).ToLower(); }
            internal static string Concat(string e, string x) { return e + x; }
            internal static long Seek(object e, long x, System.IO.SeekOrigin y) { return ((System.IO.Stream)e).Seek(x, y); }
            internal static int ReadFile(object e, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] byte[] x, int y, int ac) { return ((System.IO.Stream)e).Read(x, y, ac); }
            internal static void SetPosition(object e, long x) { ((System.IO.Stream)e).Position = x; }
            internal static void ExitLock(object e) { System.Threading.Monitor.Exit(e); }
            internal static void DisposeStream(object e) { ((System.IO.Stream)e).Dispose(); }

            internal static object GetFile(object e, string x)
            {
                lock ((((PackedFilesReader)e)._streamReadLock))
                {
                    x = PackedFilesReader.Impl.ToLower(x);
                    if (!((PackedFilesReader)e)._fileOffsets.ContainsKey(x))
                        throw new ArgumentException(PackedFilesReader.Impl.Concat((string)g.cn(), x));
                    Duple<int, int> duple = ((PackedFilesReader)e)._fileOffsets[x];
                    byte[] buffer = new byte[duple.Item2];
                    PackedFilesReader.Impl.Seek(((PackedFilesReader)e)._sourceStream, duple.Item1, System.IO.SeekOrigin.Begin);
                    PackedFilesReader.Impl.ReadFile(((PackedFilesReader)e)._sourceStream, buffer, 0, duple.Item2);
                    var en = new MemoryStream(buffer);
                    PackedFilesReader.Impl.SetPosition(en, 0L);
                    return en;
                }
            }

            internal static void Dispose(object e) { PackedFilesReader.Impl.DisposeStream(((PackedFilesReader)e)._sourceStream); }
        }
    }
}
