using System;
using System.Runtime.InteropServices;
using System.Text;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;
using FairCom.CtreeDb;

namespace renlaVio.Bridge.CatalogConverter
{
    /// <summary>
    /// This class wraps the CTBlob so the C-Runtime language keeps track of the unmanaged memory used to transfer the 
    /// blob to it. So far the CTBlob is not automatically reclaiming the memory assigned to the pointer.
    /// 
    /// This is why the class needs to be a DisposableBase.
    /// </summary>
    internal class CTBlobEx : DisposableBase
    {
        #region Private fields
        private bool _disposed = false;
        private readonly CTBlob _blobObj;

        private IntPtr _unmanagedPointer = IntPtr.Zero;
        #endregion

        #region CTor
        /// <summary>
        /// Create the CT blob from the stream out 
        /// This is the expensive way of converting the stream into a byte array
        /// </summary>
        public CTBlobEx(IRStreamable input)
        {
            // Streams the object to text, then copies the UTF-8 bytes into unmanaged memory the
            // CTBlob points at.
            var sw = new RStringWriter();
            input.StreamOut(sw);

            var byteBuffer = Encoding.UTF8.GetBytes(sw.GetText());
            if (byteBuffer.Length == 0)
            {
                _blobObj = new CTBlob();
            }

            // allocate memory and extract the bytes from the string
            _unmanagedPointer = Marshal.AllocHGlobal(byteBuffer.Length);
            Marshal.Copy(byteBuffer, 0, _unmanagedPointer, byteBuffer.Length);
            _blobObj = new CTBlob(_unmanagedPointer, byteBuffer.Length);
        }

        /// <summary>
        /// Create the CT Blob from the stream object
        /// This is the expensive way of converting the stream into a byte array
        /// </summary>
        public CTBlobEx(IIdentifierRStreamable input)
        {
            // Same as the other constructor, but streams only the record identifier.
            var sw = new RStringWriter();
            input.StreamOutRecordId(sw);

            var byteBuffer = Encoding.UTF8.GetBytes(sw.GetText());
            if (byteBuffer.Length == 0)
            {
                _blobObj = new CTBlob();
            }

            // allocate memory and extract the bytes from the string
            _unmanagedPointer = Marshal.AllocHGlobal(byteBuffer.Length);
            Marshal.Copy(byteBuffer, 0, _unmanagedPointer, byteBuffer.Length);
            _blobObj = new CTBlob(_unmanagedPointer, byteBuffer.Length);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Valid only until this wrapper is disposed.
        /// </summary>
        public CTBlob Blob
        {
            get
            {
                return _blobObj;
            }
        }
        #endregion

        #region Dispose pattern
        /// <summary>
        /// The dispose of the unmanaged memory
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Guarded so the unmanaged buffer is freed once even if Dispose is called again.
            if (!_disposed)
            {
                if (disposing)
                {
                    // The blob is cleared only on explicit dispose; the finalizer path frees the
                    // buffer alone.
                    _blobObj.Clear();
                }

                if (_unmanagedPointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_unmanagedPointer);
                    _unmanagedPointer = IntPtr.Zero;
                }
                _disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Extension methods to replace the need to CTOR the blob adapter
    /// </summary>
    internal static class RStreamExtensionMethods
    {
        /// <summary>
        /// The caller owns the returned wrapper and must dispose it after the write.
        /// </summary>
        public static CTBlobEx GenerateBlob(this IRStreamable input)
        {
            return new CTBlobEx(input);
        }

        public static CTBlobEx GenerateRecordIdentifierBlob(this IIdentifierRStreamable input)
        {
            return new CTBlobEx(input);
        }


        /// <summary>
        /// An empty blob leaves the input unchanged.
        /// </summary>
        public static void LoadFromBlob(this IRStreamable input, CTBlob blob)
        {
            var length = blob.GetSize();
            if (length == 0)
                return;

            var byteBuffer = new byte[length];
            Marshal.Copy(blob.GetBlobData(), byteBuffer, 0, length);
            var text = Encoding.UTF8.GetString(byteBuffer);

            var ds = new RStringReader(ref text);
            input.StreamIn(ds);
        }

        public static void LoadFromRecordIdentifierBlob(this IIdentifierRStreamable input, CTBlob blob)
        {
            var length = blob.GetSize();
            if (length == 0)
                return;

            var byteBuffer = new byte[length];
            Marshal.Copy(blob.GetBlobData(), byteBuffer, 0, length);
            var text = Encoding.UTF8.GetString(byteBuffer);

            var ds = new RStringReader(ref text);
            input.StreamInRecordId(ds);
        }
    }
}
