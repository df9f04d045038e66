/*
 * Linear layout that guesses soft keyboard visibility from height changes during measuring and
 * reports them to the listener set through SetKeyboardHiddenListener. A proposed height smaller
 * than the current one counts as shown, a larger one as hidden, and equal heights report nothing.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace CloudStorage_Android
{
    public class ImeAutohideLayout : LinearLayout
    {
        public ImeAutohideLayout(IntPtr javaReference, JniHandleOwnership owner)
			: base(javaReference,owner)
		{
			Initialize();
		}

		public ImeAutohideLayout(Context context)
			: base(context)
		{
			Initialize();
		}

		public ImeAutohideLayout(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialize();
		}

		public ImeAutohideLayout(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize();
		}

		/// <summary>
		/// Null until a listener is set; both notify methods do nothing while it is null.
		/// </summary>
		private IOnKeyboardHideListener _handler;

		private void Initialize()
		{

		}

		public void SetKeyboardHiddenListener(IOnKeyboardHideListener activity)
		{
			this._handler = activity;
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int proposedheight = MeasureSpec.GetSize(heightMeasureSpec);
			int actualHeight = this.Height;

			// For example, current height 1200 and proposed 700 means the keyboard took space, so
			// it reports shown.
			if (actualHeight > proposedheight)
			{
				NotifyKeyboardShown();
			}
			else if (actualHeight < proposedheight)
			{
				NotifyKeyboardHidden();
			}

			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		private void NotifyKeyboardHidden()
		{
			if (this._handler != null)
			{
				this._handler.OnKeyboardHidden();
			}
		}

		private void NotifyKeyboardShown()
		{
			if (this._handler != null)
			{
				this._handler.OnKeyboardShown();
			}
		}
    }
}
