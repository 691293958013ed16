/*
 * Serves as a hidden top-level window that receives WM_COPYDATA requests and answers each one. The
 * request's dwData names a TakeoffMethod, and the payload is deserialized and kept so
 * GetSerialData can return it. The method of that name is invoked on the context by reflection.
 * The result, or null on failure, is serialized and sent back to the window titled ReciverHeader
 * with the same method id. Errors are shown in a message box only after the reply has gone out.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using renlaVio.CYTEREL.Addin.IPC.Interfaces;
using renlaVio.Shared.IPC;
using renlaVio.Shared.Models;
using renlaVio.Shared.Utils;

namespace renlaVio.CYTEREL.Addin.IPC
{
    /// <summary>
    /// Hidden window the Bridge's ReciverWindow finds by title. Each WM_COPYDATA request names a
    /// TakeoffMethod in dwData and carries its argument; the matching IBridgeContext member runs
    /// and its result is sent back to the ReciverWindow the same way.
    /// </summary>
    public class SenderWindow : Form
    {
        private readonly IBridgeContext context;
        /// <summary>
        /// Holds the payload of the latest request. It is set before the method is invoked, and
        /// GetSerialData reads from it.
        /// </summary>
        private SerializableDataObject inputSerialObject;

        protected override bool ShowWithoutActivation => true;

        public SenderWindow(BridgeProjectContext context)
        {
            this.context = context;
            Text = AppConstants.SenderHeader;
            // Zero size and a position at the bottom-right corner of the working area keep the
            // window out of view, while its title still lets FindWindow locate it.
            Height = 0;
            Width = 0;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Rectangle workingArea = Screen.GetWorkingArea(this);
            Location = new Point(workingArea.Right, workingArea.Bottom);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == AppConstants.WM_COPYDATA)
            {
                COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                // dwData carries the TakeoffMethod value as an integer.
                var method = (TakeoffMethod)(int)cds.dwData;
                object result = null;
                Exception error = null;
                try
                {
                    // The cbData bytes are copied out of the sender's buffer before deserializing,
                    // because that buffer is valid only while the message is being handled.
                    byte[] data = new byte[cds.cbData];
                    Marshal.Copy(cds.lpData, data, 0, cds.cbData);
                    inputSerialObject = (SerializableDataObject)SerializeHelper.ByteArrayToObject(data);
                    // The enum member's name must match a public, parameterless IBridgeContext
                    // method. Reflection wraps exceptions thrown inside the method, which is why
                    // the catch takes InnerException.
                    result = typeof(IBridgeContext).GetMethod(method.ToString()).Invoke(context, null);
                }
                catch (Exception ex)
                {
                    error = ex.InnerException ?? ex;
                }
                // The Bridge waits for a reply to every request, so one is sent even when the call failed.
                SendReply(method, result);
                // The box is shown after SendReply returns, so the modal message does not hold up
                // the reply.
                if (error != null)
                {
                    MessageBox.Show(error.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Every message, WM_COPYDATA included, still goes through the base processing.
            base.WndProc(ref m);
        }

        public T GetSerialData<T>()
        {
            // Only the first format is read, so the payload is treated as a single object.
            string format = inputSerialObject.GetFormats().First();
            return (T)inputSerialObject.GetData(format);
        }

        private void SendReply(TakeoffMethod method, object result)
        {
            // If the receiving window is not found, no reply is sent.
            IntPtr hTargetWnd = NativeMethod.FindWindow(null, AppConstants.ReciverHeader);
            if (hTargetWnd == IntPtr.Zero)
            {
                return;
            }
            var outputSerialObject = new SerializableDataObject();
            // The result is null when the call failed.
            outputSerialObject.SetData(result);
            byte[] bytes = SerializeHelper.ObjectToByteArray(outputSerialObject);
            // SendMessage does not return until the receiver has handled the message, so the
            // buffer can be freed right afterwards in finally.
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                Marshal.Copy(bytes, 0, ptr, bytes.Length);
                COPYDATASTRUCT cds;
                cds.cbData = bytes.Length;
                cds.lpData = ptr;
                // The request's method id is echoed back so the receiver can match the reply to
                // its request.
                cds.dwData = (IntPtr)(int)method;
                NativeMethod.SendMessage(hTargetWnd, AppConstants.WM_COPYDATA, Handle, ref cds);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
