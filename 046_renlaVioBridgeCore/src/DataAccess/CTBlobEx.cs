/*
 * Converts between streamable domain objects and c-tree CTBlob values. For writing, CTBlobEx has
 * the object stream itself into an RStringWriter, either whole or only its record identifier. It
 * encodes the text as UTF-8 and copies it into unmanaged memory that the CTBlob points at. For
 * reading, the extension methods copy the blob's bytes back, decode them and stream them into the
 * object. The unmanaged buffer lives until the CTBlobEx is disposed, so the wrapper must stay
 * alive while its Blob is in use.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using FairCom.CtreeDb;

using renlaVio.Bridge.Common;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.DataAccess
{
    // This class is being added to facilitate the Assignment History changes
    internal class AssignmentHistoryBlob
    {
        public CTBlob Blob { get; set; }
        public string TakeoffSystemId { get; set; }
        public AssignmentHistoryType AssignmentHistoryType { get; set; }
        public ResourceType ResourceType { get; set; }
    }

    internal class CTBlobEx : DisposableBase
    {
        private bool _disposed = false;
        private readonly CTBlob _blobObj;
        /// <summary>
        /// Buffer owned by this wrapper and referenced by _blobObj; IntPtr.Zero means there is
        /// nothing to free.
        /// </summary>
        private IntPtr _unmanagedPointer = IntPtr.Zero;

        public CTBlobEx(IRStreamable input)
        {
            RStringWriter writer = new RStringWriter();
            input.StreamOut(writer);
            byte[] bytes = Encoding.UTF8.GetBytes(writer.GetText());
            if (bytes.Length == 0)
                _blobObj = new CTBlob();

            // The byte count, not the string length, sizes the buffer, because UTF-8 can use
            // several bytes per character; for example "é" takes 2 bytes.
            _unmanagedPointer = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, _unmanagedPointer, bytes.Length);

            _blobObj = new CTBlob(_unmanagedPointer, bytes.Length);
        }

        public CTBlobEx(IIdentifierRStreamable input)
        {
            RStringWriter writer = new RStringWriter();
            input.StreamOutRecordId(writer);
            byte[] bytes = Encoding.UTF8.GetBytes(writer.GetText());
            if (bytes.Length == 0)
                _blobObj = new CTBlob();

            _unmanagedPointer = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, _unmanagedPointer, bytes.Length);

            _blobObj = new CTBlob(_unmanagedPointer, bytes.Length);
        }

        public CTBlob Blob
        {
            get
            {
                return _blobObj;
            }
        }

        /// <summary>
        /// Clear runs only on the explicit dispose path, but the unmanaged buffer is freed on
        /// either path. Resetting the pointer and setting _disposed keep a second call from freeing
        /// it twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _blobObj.Clear();
                }

                if (_unmanagedPointer != IntPtr.Zero)
                    Marshal.FreeHGlobal(_unmanagedPointer);
                _unmanagedPointer = IntPtr.Zero;

                _disposed = true;
            }
            base.Dispose(disposing);
        }
    }

    internal static class RStreamExtensionMethods
    {
        public static CTBlobEx GenerateBlob(this IRStreamable input)
        {
            return new CTBlobEx(input);
        }

        public static CTBlobEx GenerateRecordIdentifierBlob(this IIdentifierRStreamable input)
        {
            return new CTBlobEx(input);
        }

        public static void LoadFromBlob(this IRStreamable input, CTBlob blob)
        {
            // A zero-size blob returns before any copy and leaves input unchanged.
            int size = blob.GetSize();
            if (size == 0)
            {
                return;
            }
            byte[] buffer = new byte[size];
            Marshal.Copy(blob.GetBlobData(), buffer, 0, size);
            string txt = Encoding.UTF8.GetString(buffer);
            RStringReader reader = new RStringReader(ref txt);
            input.StreamIn(reader);
        }

        public static void LoadFromRecordIdentifierBlob(this IIdentifierRStreamable input, CTBlob blob)
        {
            int size = blob.GetSize();
            if (size == 0)
                return;

            byte[] buffer = new byte[size];
            Marshal.Copy(blob.GetBlobData(), buffer, 0, size);
            string txt = Encoding.UTF8.GetString(buffer);
            RStringReader reader = new RStringReader(ref txt);
            // Reads only the record identifier, matching what GenerateRecordIdentifierBlob wrote.
            input.StreamInRecordId(reader);
        }
    }
}
