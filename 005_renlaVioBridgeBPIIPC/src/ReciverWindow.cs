/*
 * Runs a hidden, zero-sized form that exchanges serialized objects with another window, found by
 * its title, through WM_COPYDATA. A caller stores the outgoing object with SetSerialData, calls
 * SendMessage with a takeoff method carried in dwData, and reads the reply with GetSerialData once
 * WndProc has captured it. SendMessage and WndProc share the isResponseRecieved flag: the send
 * clears it, the first incoming WM_COPYDATA sets it, and the send loop waits on it. Static helpers
 * poll for the sender window before any exchange.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;

using renlaVio.Shared.IPC;
using renlaVio.Shared.Models;
using renlaVio.Shared.Utils;
using Form = System.Windows.Forms.Form;

namespace renlaVio.Bridge.BPI.IPC
{
    public class ReciverWindow : Form
    {
        #region Fields

        private int structSize = 0;
        private IntPtr ptrStruct;
        private IntPtr hTargetWnd;
        private SerializableDataObject inputSerialObject;
        private SerializableDataObject outputSerialObject;
        private bool isResponseRecieved = false;
        private System.ComponentModel.IContainer components = null;

        #endregion Fields

        /// <summary>
        /// Returning true lets the form be shown without taking focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// True for the duration of a SendMessage call, including when it throws, since the finally
        /// block clears it.
        /// </summary>
        public static bool SendingMessage { get; private set; }

        public ReciverWindow()
        {
            InitializeComponent();
            // Set after InitializeComponent, which would otherwise leave its own title in place.
            this.Text = AppConstants.ReciverHeader;
            this.Height = 0;
            this.Width = 0;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Rectangle workingArea = System.Windows.Forms.Screen.GetWorkingArea(this);
            // Zero size and a location at the bottom-right corner of the working area keep the
            // window out of view.
            Location = new Point(workingArea.Right, workingArea.Bottom);
        }



        /// <summary>
        /// Overridden.- Procedure of address of window and returns the message.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                if (m.Msg == AppConstants.WM_COPYDATA)
                {
                    // Only the first WM_COPYDATA after SendMessage clears the flag is read; later
                    // ones pass on unread until the next send.
                    if (!isResponseRecieved)
                    {
                        COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(COPYDATASTRUCT));
                        int length = cds.cbData;
                        byte[] data = new byte[length];
                        // The buffer is copied out during the message, because the sender's memory
                        // is only valid while the message is being handled.
                        Marshal.Copy(cds.lpData, data, 0, length);
                        inputSerialObject = (SerializableDataObject)SerializeHelper.ByteArrayToObject(data);
                        isResponseRecieved = true;
                    }
                }

                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than thrown out of the message loop.
                MessageBox.Show(ex.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Procedure of sending the message.
        /// </summary>
        public void SendMessage(TakeoffMethod tkoMethod)
        {
            SendingMessage = true;
            // Cleared before sending so that a reply left over from an earlier exchange does not
            // end the wait.
            isResponseRecieved = false;
            hTargetWnd = NativeMethod.FindWindow(null, AppConstants.SenderHeader);
            if (hTargetWnd == IntPtr.Zero)
            {
                throw new Exception(AppConstants.ExceptionPluginNotFoundMsg);
            }
            try
            {
                byte[] messageBytes = SerializeHelper.ObjectToByteArray(outputSerialObject);
                // Marshal.SizeOf of a byte is 1, so a 300-byte payload gives a structSize of 300;
                // First throws if the serialized array is empty.
                structSize = Marshal.SizeOf(messageBytes.First()) * messageBytes.Length;
                ptrStruct = Marshal.AllocHGlobal(structSize);
                Marshal.Copy(messageBytes, 0, ptrStruct, structSize);

                COPYDATASTRUCT cds;
                cds.cbData = structSize;
                cds.lpData = ptrStruct;
                // The takeoff method travels as the integer in dwData, separate from the
                // serialized payload.
                cds.dwData = (IntPtr)(int)tkoMethod;

                // The Win32 SendMessage blocks until the target handles it, so it runs on a task
                // while this thread keeps pumping messages below; the reply reaches WndProc only
                // through that pumping.
                Task.Factory.StartNew(() =>
                {
                    NativeMethod.SendMessage(hTargetWnd, AppConstants.WM_COPYDATA, IntPtr.Zero, ref cds);
                });

                int errCode = Marshal.GetLastWin32Error();
                // Checks the flag, then sleeps ResponseTimeout and calls DoEvents, at most
                // WaitStepsCount times; for instance, 20 steps of 250 ms give about five seconds
                // before the plugin-not-found exception.
                for (int i = 0; !isResponseRecieved; i++)
                {
                    if (i < AppConstants.WaitStepsCount)
                    {
                        try
                        {
                            Thread.Sleep(AppConstants.ResponseTimeout);
                            Application.DoEvents();
                        }
                        catch (DivideByZeroException ex)
                        {
                            continue;
                        }

                    }
                    else
                    {
                        throw new Exception(AppConstants.ExceptionPluginNotFoundMsg);
                    }
                }
            }
            finally
            {
                // Frees the payload buffer whether the wait ends in a reply or an exception.
                Marshal.FreeHGlobal(ptrStruct);
                ptrStruct = IntPtr.Zero;
                SendingMessage = false;
            }
        }

        public T GetSerialData<T>()
        {
            // Reads the first stored format, so the reply is expected to hold one object; calling
            // this before any reply fails on the null field.
            string format = inputSerialObject.GetFormats().First();
            return (T)inputSerialObject.GetData(format);
        }

        public void SetSerialData(object data)
        {
            // Replaces any earlier outgoing object and must be called before SendMessage, which
            // serializes this field.
            outputSerialObject = new SerializableDataObject();
            outputSerialObject.SetData(data);
        }

        #region Static methods

        internal static bool IsSenderExist()
        {
            IntPtr hwnd = NativeMethod.FindWindow(null, AppConstants.SenderHeader);
            if (hwnd != IntPtr.Zero)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks for the sender window LoadingStepsCount times, sleeping LoadingTimeout between
        /// checks, and returns as soon as it appears.
        /// </summary>
        internal static void WaitNavisworksLoading()
        {
            for (int i = 0; i < AppConstants.LoadingStepsCount; i++)
            {
                if (IsSenderExist())
                {
                    return;
                }
                Thread.Sleep(AppConstants.LoadingTimeout);
            }

            // Reached only when every check failed; the dialog either restarts the wait or throws.
            ShowTooLongNWLoadingDialog();
        }

        private static void ShowTooLongNWLoadingDialog()
        {
            System.Windows.Forms.DialogResult messageBoxResult = MessageBox.Show(
                    AppConstants.ExceptionTooLongNWLoadingMsg,
                    AppConstants.WarningHeader,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation);

            if (messageBoxResult == System.Windows.Forms.DialogResult.OK)
            {
                // OK starts a fresh full wait by recursion, so each retry adds a stack frame.
                ReciverWindow.WaitNavisworksLoading();
            }
            else
            {
                throw CreateExceptionTooLongNWLoading();
            }
        }

        private static Exception CreateExceptionTooLongNWLoading()
        {
            Exception exception = new Exception(AppConstants.ExceptionTooLongNWLoadingMsg);
            ExceptionMsgInfo exceptionMsgInfo = new ExceptionMsgInfo
            {
                Header = AppConstants.WarningHeader,
                IconType = MessageBoxIcon.Exclamation,
                ButtonsType = MessageBoxButtons.OKCancel,
                IsDisplayMsg = false,
                IsTransferException = true
            };
            // The message details travel in the exception's Data under ExceptionMsgKey for
            // whatever code catches it.
            exception.Data[AppConstants.ExceptionMsgKey] = exceptionMsgInfo;
            return exception;
        }

        #endregion Static methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ReciverWindow";
        }
    }
}
