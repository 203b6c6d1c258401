/*
 * Shows a modal, non-cancelable spinner in a transparent window for as long as this object lives.
 * Constructing it shows the dialog immediately, and Dispose dismisses and releases it.
 */
using System;
using Android.App;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using VelraTra.Classes;
using Android.Graphics.Drawables;

namespace VelraTra.Droid.Views
{
	public class MaskActivity : IDisposable
	{
		AlertDialog _alert;

		public MaskActivity(Android.Content.Context context)
		{
			if (context == null)
			{
				VellelorAnswers.LogErrorMessage("ArgumentNullException: MaskActivity");
				// The error is logged before throwing, so the failure is recorded even if the
				// caller swallows the exception.
				throw new ArgumentNullException(nameof(context));
			}


			AlertDialog.Builder builder = new AlertDialog.Builder(context);


			builder.SetCancelable(false);
			ProgressBar progressBar = new ProgressBar(context);
			progressBar.IndeterminateDrawable.SetColorFilter(Color.White, PorterDuff.Mode.SrcAtop);
			builder.SetView(progressBar);

			_alert = builder.Create();
			_alert.Show();
			// The size is set after Show(), once the dialog's window exists; SetLayout takes
			// pixels, so 200 by 200 is not density-scaled.
			_alert.Window.SetLayout(200, 200);
			_alert.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
		}

		public void Dispose()
		{
			_alert.Dismiss();
			_alert.Hide();
			_alert.Dispose();
			_alert = null;
		}
	}
}
