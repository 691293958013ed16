// Stand-in for the FairCom c-tree API's CTBlob (FairCom.CtreeDb): a byte buffer whose data is handed out as a pinned pointer.
using System;
using System.Runtime.InteropServices;

namespace FairCom.CtreeDb
{
    public class CTBlob : IDisposable
    {
        private byte[] _data = new byte[0];
        private GCHandle _pin;

        public CTBlob()
        {
        }

        /// <summary>The bytes are copied, so the caller may free its buffer afterwards.</summary>
        public CTBlob(IntPtr data, int size)
        {
            _data = new byte[size];
            if (size > 0)
                Marshal.Copy(data, _data, 0, size);
        }

        ~CTBlob()
        {
            Unpin();
        }

        internal byte[] Data
        {
            get => _data;
            set
            {
                Unpin();
                _data = value;
            }
        }

        public int GetSize() => _data.Length;

        /// <summary>The pointer stays valid until the blob is cleared, refilled or disposed.</summary>
        public IntPtr GetBlobData()
        {
            if (!_pin.IsAllocated)
                _pin = GCHandle.Alloc(_data, GCHandleType.Pinned);
            return _pin.AddrOfPinnedObject();
        }

        public void Clear()
        {
            Data = new byte[0];
        }

        public void Dispose()
        {
            Clear();
            GC.SuppressFinalize(this);
        }

        private void Unpin()
        {
            if (_pin.IsAllocated)
                _pin.Free();
        }
    }
}
