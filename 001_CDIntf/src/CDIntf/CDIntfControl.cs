/*
 * Wraps a native driver interface handle, `hintf`, which `DriverInit` or `PDFDriverInit` obtains
 * from `CDintfDll`. Nearly every other member checks that the handle is non-zero before calling
 * the matching native function, and returns false, 0 or null when it is zero. Printer settings go
 * through name-keyed string and integer getters and setters, and several typed properties are
 * built on them. `CaptureEvents` creates a hidden `EventMonitor` window, gives its class name to
 * the driver and sets a broadcast bit in the options. The window then turns registered driver
 * messages into the public events. A driver must be initialized before capture is turned on, and
 * `Dispose` turns capture off before ending the driver.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using CDIntfNet;

namespace CDIntf
{
    /// <summary>
    /// Component that holds one driver handle at a time, plus the event-capture state that
    /// `CaptureEvents` and `EventMonitor` share.
    /// </summary>
    public class CDIntfControl : Component
    {
        //! Delegates for the events.
		public event eveEnabledPre EnabledPre;
		/// <summary>
		/// `EnabledPre` and `StartDocPre` are raised with no arguments. The other events receive
		/// the high word of WParam as `param1` and the raw LParam as `param2`.
		/// </summary>
		public event eveStartDocPre StartDocPre;
		public event eveStartDocPost StartDocPost;
		public event eveEndDocPre EndDocPre;
		public event eveEndDocPost EndDocPost;
		public event eveStartPage StartPage;
		public event eveEndPage EndPage;

        // members

        // !Private members
        private IntPtr hintf;
        /// <summary>
        /// Bit that `CaptureEvents` ORs into the printer "options" parameter when capture starts
        /// and masks out when it stops, leaving the other option bits unchanged.
        /// </summary>
        const UInt32 BroadcastMessages = 0x00000020; // // Allows the CDIntf to forward broadcast messages from the driver to the diver object
		/// <summary>
		/// Windows Forms `NativeWindow` that owns a hidden window handle from construction until
		/// `CaptureEvents(false)` destroys it. It forwards decoded driver events to the owning
		/// control through a back-reference.
		/// </summary>
		internal class EventMonitor : NativeWindow
		{
			/// <summary>
			/// Event codes compared against the low 16 bits of WParam; any code not listed here is
			/// ignored.
			/// </summary>
			private const int DOCUMENTEVENT_STARTDOCPRE = 5; 
			private const int DOCUMENTEVENT_STARTDOCPOST = 13;
			private const int DOCUMENTEVENT_STARTPAGE = 6;
			private const int DOCUMENTEVENT_ENDPAGE = 7;
			private const int DOCUMENTEVENT_ENDDOCPRE = 8;
			private const int DOCUMENTEVENT_ENDDOCPOST = 12;
			private const int DOCUMENTEVENT_ENABLEDPRE = 15;
			private CDIntfControl intfCtrl;

			/// <summary>
			/// Message id returned by `RegisterWindowMessage`. The same string gives the same id in
			/// every process, so this window and the driver agree on which message carries events.
			/// </summary>
			private UInt32 nEvent;

			[DllImport("user32.dll")]
			private static extern UInt32 RegisterWindowMessage(String Message);

			/// <summary>
			/// Class name of the hidden window, which `CaptureEvents` passes to
			/// `CDintfDll.SendMessagesTo`.
			/// </summary>
			public String ClassName;

			[DllImport("user32.dll")]
			private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount); 

			public EventMonitor(CDIntfControl CDintfCtrl)
			{
				intfCtrl = CDintfCtrl;

				// The message id is registered before the handle is created, so it is known before
				// `WndProc` can receive any message.
				nEvent = RegisterWindowMessage("PDF Driver Event");

				// Default `CreateParams` let Windows Forms choose the window class. Its name is
				// then read back through `GetClassName` into a 256-character buffer, because only
				// that name is given to the driver.
				CreateHandle(new CreateParams());
				StringBuilder s = new StringBuilder(256);
				GetClassName(Handle, s, s.Capacity);
				ClassName = s.ToString();
			}

			protected override void WndProc(ref Message aMessage)
			{
				// The base procedure runs first, so ordinary window messages are still handled
				// whether or not this is a driver event.
				base.WndProc(ref aMessage);

				// Driver messages are dropped unless the control's `fCapture` is true. Because
				// `CaptureEvents(false)` clears that flag first, events arriving during shutdown
				// are ignored.
				if (aMessage.Msg == nEvent && intfCtrl.fCapture)
				{
					ushort wEvent;
					int param1;
					IntPtr param2;

					//Word order is:
					//   bits  0-15: Event Number. (EventStartDoc etc))
					//   bits 16-31: LoWord(param1).

					//High order is userParam

					IntPtr ptrWEvent = aMessage.WParam;
					// Example: WParam 0x00030006 gives `wEvent` = 6 (`DOCUMENTEVENT_STARTPAGE`)
					// and `param1` = 3. The shift is arithmetic on an int, so a set bit 31 makes
					// `param1` negative.
					wEvent = ((ushort)(((int)(ptrWEvent)) & 0xffff));
					param1 = aMessage.WParam.ToInt32() >> 16;
					param2 = aMessage.LParam;

					// Each case checks its event for null first, because invoking a delegate with
					// no subscribers would throw.
					switch (wEvent)
					{
						case DOCUMENTEVENT_STARTDOCPRE:
							if (intfCtrl.StartDocPre != null) intfCtrl.StartDocPre();
							break;

						case DOCUMENTEVENT_STARTDOCPOST:
							if (intfCtrl.StartDocPost != null) intfCtrl.StartDocPost(param1, param2);
							break;

						case DOCUMENTEVENT_STARTPAGE:
							if (intfCtrl.StartPage != null) intfCtrl.StartPage(param1, param2);
							break;

						case DOCUMENTEVENT_ENDPAGE:
							if (intfCtrl.EndPage != null) intfCtrl.EndPage(param1, param2);
							break;

						case DOCUMENTEVENT_ENDDOCPRE:
							if (intfCtrl.EndDocPre != null) intfCtrl.EndDocPre(param1, param2);
							break;

						case DOCUMENTEVENT_ENDDOCPOST:
							if (intfCtrl.EndDocPost != null) intfCtrl.EndDocPost(param1, param2);
							break;

						case DOCUMENTEVENT_ENABLEDPRE:
							if (intfCtrl.EnabledPre != null) intfCtrl.EnabledPre();
							break;

						default:
							break;
					}
				}
			}
		}
        /// <summary>
        /// Non-null only while capture is on. It is created and destroyed only by `CaptureEvents`.
        /// </summary>
        EventMonitor eventMonitor;
        // Private members
        bool fCapture;

        /// Intializes the CDIntfControl object using a component
		public CDIntfControl(IContainer container)
        {

			// Adding the component to the container lets the container's `Dispose` reach this
			// object's `Dispose`. `fCapture` keeps its default of false.
			container.Add( this);

		}
		
		/// Initializes the CDIntfControl object
        public CDIntfControl()
        {
            fCapture = false;
        }
        // ---------------------------------------------

        /// Initializes the driver interface object
        public bool DriverInit(String PrinterName)
        {
            // Stores the new handle, replacing any earlier value. The method returns true only
            // when the native call gave a non-zero handle.
            hintf = CDintfDll.DriverInit(PrinterName);

            if (hintf != IntPtr.Zero)
                return true;
            else
                return false;
        }

        /// Terminates the driver interface object
        public bool DriverEnd()
        {
            // Zeroing the handle makes a repeated call a no-op and makes later wrappers return
            // their defaults. The method returns true even when there was no handle.
            if (hintf != IntPtr.Zero)
            {
                CDintfDll.DriverEnd(hintf);
                hintf = IntPtr.Zero;
            }
            return true;
        }

        public bool PDFDriverInit(String PrinterName)
        {
            // Alternate initializer that fills the same `hintf` field, so all other members work
            // the same way after either call.
            hintf = CDintfDll.PDFDriverInit(PrinterName);

            if (hintf != IntPtr.Zero)
                return true;
            else
                return false;
        }

		/// <summary>
		/// Reads and writes the integer "Options" printer parameter, cast to and from the enum. It
		/// reads 0 when there is no handle.
		/// </summary>
		public acFileNameOptions FileNameOptions
		{
			get { return (acFileNameOptions)GetPrinterParamInt("Options"); }
			set { SetPrinterParamInt("Options",(int)value); }
		}

		public String DefaultDirectory
		{
			get{return GetPrinterParamString("File Location");}
			set{SetPrinterParamString("File Location",value);}
		}

		public String DefaultFileName
		{
			get{return GetPrinterParamString("File Name");}
			set{SetPrinterParamString("File Name",value);}
		}
        
        /// Sets a printer parameter.
        public bool SetPrinterParamString(String Name, String Value)
        {
            // The `&&` short-circuits, so the native setter is never called with a zero handle.
            // Any non-zero native result counts as success.
            if ((hintf != IntPtr.Zero) && (CDintfDll.SetPrinterParamStr(hintf, Name, Value) != 0))
                return true;
            else
                return false;
        }

        /// Gets a printer parameter.
        public String GetPrinterParamString(String Name)
        {
            if (hintf != IntPtr.Zero)
            {
                // The builder's capacity, 512, is passed as the buffer size. The method returns
                // null, not an empty string, when there is no handle.
                StringBuilder result = new StringBuilder(512);
				CDintfDll.GetPrinterParamStr(hintf, Name, result, result.Capacity);
                return result.ToString();
            }
            else
                return null;
        }

        /// Sets an Integer parameter
        public bool SetPrinterParamInt(String Name, int Value)
        {
            if ((hintf != IntPtr.Zero) && (CDintfDll.SetPrinterParamInt(hintf, Name, Value) != 0))
                return true;
            else
                return false;
        }

        /// Gets an Integer parameter
        public int GetPrinterParamInt(String Name)
        {
            // A result of 0 is returned both when there is no handle and when the stored value is
            // 0, so callers cannot tell the two apart.
            if (hintf != IntPtr.Zero)
            {
                return CDintfDll.GetPrinterParamInt(hintf, Name);
            }
            else
                return 0;
        }
        // ---------------------------------------------
        
        /// Sets the computer Default printer to the driver
        public bool SetDefaultPrinter()
        {
            if ((hintf != IntPtr.Zero) && (CDintfDll.SetDefaultPrinter(hintf) != 0))
                return true;
            else
                return false;
        }

        /// Replaces the Computer's default printer by its origin.
        public bool RestoreDefaultPrinter()
        {

            if ((hintf != IntPtr.Zero) && (CDintfDll.RestoreDefaultPrinter(hintf) != 0))
                return true;
            else
                return false;
        }

        // ---------------------Event 
        //Turn on/off message monitoring
        
        /// Enables or Disables the Driver events capture.
        public bool CaptureEvents(bool bCapture)
        {
            if (hintf != IntPtr.Zero)
            {
                // The current options are read first, so that only the `BroadcastMessages` bit is
                // changed in either direction.
                UInt32 lOptions = (UInt32)GetPrinterParamInt("options");
                // Only a change of state does any work. Asking for the state that is already in
                // effect just returns true.
                if (bCapture && !fCapture)
                {
                    // Start order: create the window, tell the driver its class name, set the
                    // broadcast bit, then set `fCapture` so `WndProc` begins raising events.
                    eventMonitor = new EventMonitor(this);
					CDintfDll.SendMessagesTo(hintf, eventMonitor.ClassName);
                    SetPrinterParamInt("options", (int)(lOptions | BroadcastMessages));
                    fCapture = true;
                    
                }
                else if (!bCapture && fCapture)
                {
                    // Stop order is the reverse: stop raising events, clear the bit, send the
                    // driver an empty class name, then destroy the window and drop the reference.
                    fCapture = false;
                    SetPrinterParamInt("options", (int)(lOptions & ~BroadcastMessages));

                    CDintfDll.SendMessagesTo(hintf, "");
					eventMonitor.DestroyHandle();
					eventMonitor = null;
					
                }
                // Returns true whenever a handle exists, whether or not the capture state changed.
                return true;
            }
            else
                return false;
        }
        // ---------------------------------------------

        /// <summary>
        ///Returns or sets options for image creation. (see the  Printer Driver Reference Manual)
        ///Returns an Integer
        /// </summary>
        public int ImageOptions
        {
            // Same pattern as the other integer properties: the getter returns 0 without a handle
            // and the setter silently does nothing.
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetImageOptions(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetImageOptions(hintf, value);
            }
        }

        /// Gets or sets the Driver page description language.
        public int PrinterLanguage
        {
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetPrinterLanguage(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetPrinterLanguage(hintf, value);
            }
        }
        // ---------------------------------------------

        /// Returns the last error message with the driver
        public String GetLastErrorMsg()
        {
			// Needs no driver handle. The message is read into a 1024-character buffer whose
			// capacity is passed as the maximum.
			StringBuilder result = new StringBuilder(1024);
			CDintfDll.GetLastErrorMsg(result, result.Capacity);
			return result.ToString();
        }
        // ---------------------------------------------

        /// Sets a bookmark in the current document.
        public int SetBookmark(IntPtr hDC, int Parent, String Title)
        {
            // Works on a device context handle rather than `hintf`, so it does not depend on
            // `DriverInit`.
            return CDintfDll.SetBookmark(hDC, Parent, Title);
        }
        // ---------------------------------------------

        /// Adds a license Key to the driver.
        public bool EnablePrinter(String Company, String Code)
        {
            // Unlike the other wrappers, success here requires a positive native result, not just
            // a non-zero one.
            if ((hintf != IntPtr.Zero) && (CDintfDll.EnablePrinter(hintf, Company, Code) > 0))
                return true;
            else
                return false;
        }
        // ---------------------------------------------

        //! Enable or disable Postscript file simulation.
        public void SetSimPostscript(bool SimPostscriptValue)
        {
            // Passes `hintf` without checking it, so the native call receives a zero handle if no
            // driver is initialized. `SetFlateCompression` below does the same.
            CDintfDll.SetSimPostscript(hintf, SimPostscriptValue);
        }
        // ---------------------------------------------

        //! Sets the Flate compression ratio.
        public void SetFlateCompression(int Ratio)
        {
            CDintfDll.SetFlateCompression(hintf, Ratio);
        }
        // ---------------------------------------------

        //! Sets the diver output options to the driver default values.
        public bool SetDefaultConfig()
        {
            if ((hintf != IntPtr.Zero) && (CDintfDll.SetDefaultConfig(hintf) != 0))
                return true;
            else
                return false;
        }
        // ---------------------------------------------

        
        public int VerticalMargin
        {
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetVerticalMargin(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetVerticalMargin(hintf, value);
            }
        }
        // ---------------------------------------------
        
        public int HorizontalMargin
        {
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetHorizontalMargin(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetHorizontalMargin(hintf, value);
            }
        }
        // ---------------------------------------------

        /// <summary>
        ///! Create a PDF file from a file using our Distiller technology.
        ///
        ///Returns an Integer
        /// </summary>
        public int BatchConvert(String Filename)
        {
            // Returns 0 when there is no handle. Otherwise it returns whatever `BatchConvertEx`
            // returns.
            if (hintf != IntPtr.Zero)
                return CDintfDll.BatchConvertEx(hintf, Filename);
            else
                return 0;
        }
        // ---------------------------------------------

        //! Sets a watermark.
        public int SetWatermark(String szWatermark, String szFont, int fontSize, int Orientation, int color, int xPos, int yPos, bool bForeground)
        {
            if (hintf != IntPtr.Zero)
                return CDintfDll.SetWatermark(hintf, szWatermark, szFont, fontSize, Orientation, color, xPos, yPos, bForeground);
            else
                return 0;
        }
        // ---------------------------------------------
        
        public int SetPaperSize
        {
            // Despite its name, this is a get/set property for paper size. `SetOrientation` below
            // follows the same pattern for orientation.
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetPaperSize(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetPaperSize(hintf, value);
            }
        }
        // ---------------------------------------------
        
        public int SetOrientation
        {
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetOrientation(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetOrientation(hintf, value);
            }
        }
        //---------------------------------------------

        
        public int JPEGCompression
        {
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetJPEGCompression(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetJPEGCompression(hintf, value);
            }
        }
        //---------------------------------------------

        
        public int JPegLevel
        {
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetJPegLevel(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetJPegLevel(hintf, value);
            }
        }
        //---------------------------------------------

        
        public int Resolution
        {
            get
            {
                if (hintf != IntPtr.Zero)
                    return CDintfDll.GetResolution(hintf);
                else
                    return 0;
            }
            set
            {
                if (hintf != IntPtr.Zero)
                    CDintfDll.SetResolution(hintf, value);
            }
        }
		// Private
        protected override void Dispose(bool disposing)
		{
			// If disposing equals true, dispose all managed 
			// and unmanaged resources.
			if (disposing)
			{
				// Dispose managed resources.
				if (fCapture)
				{
					// Capture is turned off before `DriverEnd`, because `CaptureEvents` needs a
					// live handle to clear the options bit and detach the window. After the handle
					// is zeroed it would return false and leave the window alive.
					CaptureEvents(false);
				}
				DriverEnd();
			}

			// Call base class implementation.
			base.Dispose(disposing);
		}
		// ---------------------------------------------
	}
}
