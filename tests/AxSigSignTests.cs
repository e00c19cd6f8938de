/*
 * Tests the AxSigSign wrapper from both sides of a missing or present control. With no control,
 * each listed member must throw InvalidActiveXStateException whose text names the access kind and
 * member. With a RecordingControl put into the wrapper's private ocx field, the other tests check
 * that properties, GetSignature, SetTabletArea and ShowAboutBox reach that control and that its
 * answers come back.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using AxSIGSIGNLib;
using Xunit;

namespace SigPlus.NET.Tests
{
    public class AxSigSignTests
    {
        /// <summary>
        /// Each entry pairs the exception text the test expects with a call that touches one
        /// member; the discards make the getters actually run.
        /// </summary>
        public static TheoryData<string, Action<AxSigSign>> Members => new TheoryData<string, Action<AxSigSign>>
        {
            { "PropertyGet:SigString", s => _ = s.SigString },
            { "PropertySet:SigString", s => s.SigString = "x" },
            { "PropertyGet:Title1", s => _ = s.Title1 },
            { "PropertySet:Title1", s => s.Title1 = "x" },
            { "PropertyGet:Title2", s => _ = s.Title2 },
            { "PropertySet:Title2", s => s.Title2 = "x" },
            { "PropertyGet:WindowTitle", s => _ = s.WindowTitle },
            { "PropertySet:WindowTitle", s => s.WindowTitle = "x" },
            { "Invoke:GetSignature", s => s.GetSignature() },
            { "Invoke:SetTabletArea", s => s.SetTabletArea(1, 2, 3, 4) },
            { "Invoke:AboutBox", s => s.AboutBox() },
        };

        [Theory]
        [MemberData(nameof(Members))]
        public void RefusesEveryMemberBeforeTheControlExists(string expected, Action<AxSigSign> call)
        {
            // A new AxSigSign has no control attached, so every member is expected to refuse.
            var ex = Assert.Throws<AxHost.InvalidActiveXStateException>(() => call(new AxSigSign()));
            Assert.Equal(expected, ex.ToString());
        }

        /// <summary>
        /// The subclass exists only to reach the protected AttachInterfaces and DetachSink.
        /// </summary>
        private class HostedSigSign : AxSigSign
        {
            public void Attach() => AttachInterfaces();
            public void Detach() => DetachSink();
        }

        [Fact]
        public void HostingWithoutAControlLeavesMembersRefusingAndDetachesQuietly()
        {
            var sig = new HostedSigSign();
            sig.Attach();
            // Attaching without a control leaves ocx empty, so reading still throws.
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => sig.SigString);
            // The test passes as long as DetachSink returns without throwing.
            sig.Detach();
        }

        /// <summary>
        /// Keeps whatever the wrapper forwards so the tests can inspect it.
        /// </summary>
        private class RecordingControl : SIGSIGNLib._DSigSign
        {
            public string SigString { get; set; }
            public string Title1 { get; set; }
            public string Title2 { get; set; }
            public string WindowTitle { get; set; }
            public bool Answer;
            public short[] Corners;
            public int AboutBoxCalls;
            public bool GetSignature() => Answer;
            public void SetTabletArea(short xStart, short yStart, short xStop, short yStop) => Corners = new[] { xStart, yStart, xStop, yStop };
            public void AboutBox() => AboutBoxCalls++;
        }

        // Mono's AxHost creates no ActiveX control, so the recording control goes into ocx,
        // where AttachInterfaces stores the real one on Windows.
        private static AxSigSign WithControl(RecordingControl control)
        {
            var sig = new AxSigSign();
            // The field name must match exactly; otherwise GetField returns null and SetValue
            // throws NullReferenceException.
            typeof(AxSigSign).GetField("ocx", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sig, control);
            return sig;
        }

        [Fact]
        public void PropertiesWriteAndReadTheirOwnControlProperty()
        {
            var control = new RecordingControl();
            var sig = WithControl(control);
            sig.SigString = "signature";
            sig.Title1 = "first";
            sig.Title2 = "second";
            sig.WindowTitle = "window";
            // Distinct values show that each wrapper property writes its own control property
            // rather than a neighbour's.
            Assert.Equal(new[] { "signature", "first", "second", "window" },
                new[] { control.SigString, control.Title1, control.Title2, control.WindowTitle });
            Assert.Equal(new[] { "signature", "first", "second", "window" },
                new[] { sig.SigString, sig.Title1, sig.Title2, sig.WindowTitle });
        }

        [Fact]
        public void GetSignatureReturnsTheControlsAnswer()
        {
            var control = new RecordingControl { Answer = true };
            var sig = WithControl(control);
            Assert.True(sig.GetSignature());
            // Changing Answer between calls shows that each call asks the control again instead of
            // reusing the first result.
            control.Answer = false;
            Assert.False(sig.GetSignature());
        }

        [Fact]
        public void SetTabletAreaHandsTheCornersOnInOrder()
        {
            var control = new RecordingControl();
            // A negative value and short.MaxValue show the shorts arrive unchanged and in xStart,
            // yStart, xStop, yStop order.
            WithControl(control).SetTabletArea(-7, 12, short.MaxValue, 300);
            Assert.Equal(new short[] { -7, 12, short.MaxValue, 300 }, control.Corners);
        }

        [Fact]
        public void ShowAboutBoxReachesTheControlThroughTheRegisteredHandler()
        {
            var control = new RecordingControl();
            WithControl(control).ShowAboutBox();
            // A count of exactly 1 shows that one ShowAboutBox call leads to one AboutBox call.
            Assert.Equal(1, control.AboutBoxCalls);
        }
    }
}
