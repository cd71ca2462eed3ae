/*
 * Declares Win32 calls for the clipboard viewer chain, SendMessage and the internet connection
 * state, and reads a text field from a disk's storage device descriptor. GetStorageSerial opens
 * the given device path and sends IOCTL_STORAGE_QUERY_PROPERTY for the standard device property.
 * It then returns the string at the offset stored in byte 16 of the reply, or an empty string on
 * any failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace f
{
    internal static class Win32Native
    {
        public const int WM_DRAWCLIPBOARD = 776;
        public const int WM_CHANGECBCHAIN = 781;
        public const int WM_DESTROY = 2;
        public const int WM_CLOSE = 16;

        private const uint GENERIC_READ = 0x80000000;
        private const uint FILE_SHARE_READ = 1;
        private const uint FILE_SHARE_WRITE = 2;
        private const uint OPEN_EXISTING = 3;
        private const uint IOCTL_STORAGE_QUERY_PROPERTY = 0x2D1400;
        private const int StorageDeviceProperty = 0;
        private const int PropertyStandardQuery = 0;

        [DllImport("User32.dll", EntryPoint = "SetClipboardViewer", CharSet = CharSet.Auto)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "ChangeClipboardChain", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        public static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        [DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes,
            uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr device, uint ioControlCode, IntPtr inBuffer, uint inBufferSize,
            byte[] outBuffer, uint outBufferSize, out uint bytesReturned, IntPtr overlapped);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        public static string GetStorageSerial(string physicalDrivePath)
        {
            // Read access with read and write sharing lets the device be opened while others hold
            // it.
            IntPtr handle = CreateFile(physicalDrivePath, GENERIC_READ, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero,
                OPEN_EXISTING, 0, IntPtr.Zero);
            // CreateFile signals failure with INVALID_HANDLE_VALUE, which is -1, not with zero.
            if (handle == new IntPtr(-1))
                return string.Empty;

            try
            {
                StoragePropertyQuery query = new StoragePropertyQuery
                {
                    PropertyId = StorageDeviceProperty,
                    QueryType = PropertyStandardQuery,
                    AdditionalParametersSize = 0
                };
                // The query has three 4-byte fields, so querySize is 12 bytes. The query is copied
                // into unmanaged memory for DeviceIoControl.
                int querySize = Marshal.SizeOf(typeof(StoragePropertyQuery));
                IntPtr queryPtr = Marshal.AllocHGlobal(querySize);
                try
                {
                    // fDeleteOld is false because the freshly allocated block holds no earlier
                    // structure to release.
                    Marshal.StructureToPtr(query, queryPtr, false);
                    byte[] buffer = new byte[1024];
                    uint bytesReturned;
                    if (!DeviceIoControl(handle, IOCTL_STORAGE_QUERY_PROPERTY, queryPtr, (uint)querySize, buffer,
                        (uint)buffer.Length, out bytesReturned, IntPtr.Zero))
                    {
                        Marshal.GetLastWin32Error();
                        return string.Empty;
                    }

                    int offset = BitConverter.ToInt32(buffer, 16);
                    // An offset of 0 means the descriptor holds no such string. Values below 4, or
                    // at or past the buffer end, are rejected before indexing.
                    if (offset < 4 || offset >= buffer.Length)
                        return string.Empty;

                    int end = offset;
                    // The scan stops at the terminating zero or at the buffer end. For example,
                    // offset 40 followed by the bytes 'A', 'B', 'C', 0 gives end 43 and the string
                    // ABC, and Trim then removes any padding spaces.
                    while (end < buffer.Length && buffer[end] != 0)
                        end++;

                    return Encoding.ASCII.GetString(buffer, offset, end - offset).Trim();
                }
                finally
                {
                    // The query block is freed here, before the outer finally closes the handle;
                    // both run on the early returns as well.
                    Marshal.FreeHGlobal(queryPtr);
                }
            }
            finally
            {
                CloseHandle(handle);
            }
        }

        private struct StoragePropertyQuery
        {
            public int PropertyId;
            public int QueryType;
            public uint AdditionalParametersSize;
        }
    }
}
