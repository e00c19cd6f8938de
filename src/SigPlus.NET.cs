/*
 * Wraps a COM ActiveX control, identified by its class id, as a Windows Forms control so managed
 * code can use its four string properties and three methods. AxHost calls AttachInterfaces to load
 * the control's interface into ocx and CreateSink to connect an event sink to it; DetachSink later
 * disconnects that sink. Each public property and method forwards straight to ocx and throws
 * InvalidActiveXStateException while ocx is still null.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxSIGSIGNLib
{
    [DesignTimeVisible(true)]
    [AxHost.ClsidAttribute("{e6236156-7d18-11d3-a104-0000c033864a}")]
    public class AxSigSign : AxHost
    {

        /// <summary>
        /// Set only by AttachInterfaces; it stays null before the control exists or if the cast
        /// there fails, which is what every member's null check tests.
        /// </summary>
        private SIGSIGNLib._DSigSign ocx = null;
        private AxSigSignEventMulticaster eventMulticaster;
        /// <summary>
        /// Kept so DetachSink can disconnect the event connection that CreateSink made.
        /// </summary>
        private ConnectionPointCookie cookie;

        /// <summary>
        /// The base constructor gets the same class id as the ClsidAttribute, so AxHost creates
        /// that COM object.
        /// </summary>
        public AxSigSign() : base("e6236156-7d18-11d3-a104-0000c033864a")
        {
            // Registering AboutBox lets AxHost offer the control's about box through its own
            // about-box support.
            SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(1)]
        public virtual string SigString
        {
            get
            {
                // Checking first turns use before the control exists into an exception naming the
                // member and access kind, rather than a NullReferenceException.
                if (ocx == null) throw new InvalidActiveXStateException("SigString", ActiveXInvokeKind.PropertyGet);
                return ocx.SigString;
            }
            set
            {
                if (ocx == null) throw new InvalidActiveXStateException("SigString", ActiveXInvokeKind.PropertySet);
                ocx.SigString = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(2)]
        public virtual string Title1
        {
            get
            {
                if (ocx == null) throw new InvalidActiveXStateException("Title1", ActiveXInvokeKind.PropertyGet);
                return ocx.Title1;
            }
            set
            {
                if (ocx == null) throw new InvalidActiveXStateException("Title1", ActiveXInvokeKind.PropertySet);
                ocx.Title1 = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(3)]
        public virtual string Title2
        {
            get
            {
                if (ocx == null) throw new InvalidActiveXStateException("Title2", ActiveXInvokeKind.PropertyGet);
                return ocx.Title2;
            }
            set
            {
                if (ocx == null) throw new InvalidActiveXStateException("Title2", ActiveXInvokeKind.PropertySet);
                ocx.Title2 = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4)]
        public virtual string WindowTitle
        {
            get
            {
                if (ocx == null) throw new InvalidActiveXStateException("WindowTitle", ActiveXInvokeKind.PropertyGet);
                return ocx.WindowTitle;
            }
            set
            {
                if (ocx == null) throw new InvalidActiveXStateException("WindowTitle", ActiveXInvokeKind.PropertySet);
                ocx.WindowTitle = value;
            }
        }

        public virtual bool GetSignature()
        {
            if (ocx == null) throw new InvalidActiveXStateException("GetSignature", ActiveXInvokeKind.MethodInvoke);
            return ocx.GetSignature();
        }

        /// <summary>
        /// The four 16-bit coordinates are passed through unchanged, with no range or order check
        /// here.
        /// </summary>
        public virtual void SetTabletArea(short xStart, short yStart, short xStop, short yStop)
        {
            if (ocx == null) throw new InvalidActiveXStateException("SetTabletArea", ActiveXInvokeKind.MethodInvoke);
            ocx.SetTabletArea(xStart, yStart, xStop, yStop);
        }

        public virtual void AboutBox()
        {
            if (ocx == null) throw new InvalidActiveXStateException("AboutBox", ActiveXInvokeKind.MethodInvoke);
            ocx.AboutBox();
        }

        protected override void CreateSink()
        {
            // Create the event multicasters...
            try
            {
                // The multicaster is the sink object that receives the control's _DSigSignEvents
                // calls.
                eventMulticaster = new AxSigSignEventMulticaster(this);
                // Any failure here is swallowed, so cookie can remain null and no events are
                // delivered.
                cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(SIGSIGNLib._DSigSignEvents));
            }
            catch (Exception)
            {
            }
        }

        protected override void DetachSink()
        {

            try
            {
                // If CreateSink never connected, cookie is null, and the exception this raises is
                // swallowed like any other.
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        protected override void AttachInterfaces()
        {
            // Attach interfaces...
            try
            {
                // A failed cast or GetOcx call is swallowed, leaving ocx null.
                ocx = (SIGSIGNLib._DSigSign)GetOcx();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM sees only the implemented _DSigSignEvents interface on
    /// this sink, and no generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxSigSignEventMulticaster : SIGSIGNLib._DSigSignEvents
    {
        private AxSigSign parent;

        public AxSigSignEventMulticaster(AxSigSign parent)
        {
            this.parent = parent;
        }
    }
}
