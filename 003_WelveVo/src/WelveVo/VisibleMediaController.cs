/*
 * A MediaController that stays on screen. Both Show overloads call the base with timeout 0, which
 * Android treats as showing until hidden, and Hide is empty, so requests to hide are ignored.
 * Pressing Back finishes the owning VideoActivity, and the key event then still goes on to the
 * base handler.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace WelveVo
{
    public class VisibleMediaController : MediaController
    {
        private VideoActivity _activity;

        protected VisibleMediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public VisibleMediaController(VideoActivity context) : base(context)
        {
            _activity = context;
        }

        public override void Show()
        {
            base.Show(0);
        }

        public override void Show(int timeout)
        {
            base.Show(0);
        }

        public override void Hide()
        {
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.KeyCode == Keycode.Back)
            {
                _activity.Finish();
            }
            return base.DispatchKeyEvent(e);
        }
    }
}
