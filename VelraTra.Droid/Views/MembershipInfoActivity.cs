/*
 * Shows membership information with sub-texts in which one phrase is made tappable. MvvmCross
 * bindings set up in OnCreate copy three text pairs and two commands from MembershipInfoViewModel
 * into this activity's plain properties. ResetAttributedText then builds a clickable span for each
 * pair whose full text and phrase are both non-blank, and puts the result into one of four
 * TextViews. The first pair feeds two views and runs JoinCommand; the second and third pairs run
 * SignInCommand. The property setters only store values, so the spans are built once, from
 * whatever the properties hold when OnCreate finishes binding.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using VelraTra.Droid.Views.Base;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Support.V4.Content;
using Android.Content.Res;
using Android.Text;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.WeakSubscription;
using VelraTra.Droid.Classes;

namespace VelraTra.Droid.Views
{
    [Activity(Label = "MembershipInfoActivity")]
    public class MembershipInfoActivity : BaseActivity
    {
		/// <summary>
		/// Four sub-text views found in OnCreate; the first and third both display the first text
		/// pair, while the second and fourth show the second and third pairs.
		/// </summary>
		TextView _helperSubTextViewWithMobileCheckout;
		TextView _helperSubTextViewWithMobileCheckout2;
		TextView _helperSubTextViewWithoutMobileCheckout;
		TextView _helperSubTextViewWithoutMobileCheckout3;

        string _helperTextSub;
        /// <summary>
        /// Full sentence of the first sub-text, bound from the view model; setting it later does
        /// not rebuild the span.
        /// </summary>
        public string HelperTextSub
        {
            get
            {
                return _helperTextSub;
            }
            set
            {
                _helperTextSub = value;
            }
        }

        string _helperSubAttributedText;
        /// <summary>
        /// Phrase inside HelperTextSub that becomes the tappable Join link; it has to occur in
        /// HelperTextSub exactly as given.
        /// </summary>
        public string HelperSubAttributedText
        {
            get
            {
                return _helperSubAttributedText;
            }
            set
            {
                _helperSubAttributedText = value;
            }
        }

		string _helperTextSub2;
		public string HelperTextSub2
		{
			get
			{
				return _helperTextSub2;
			}
			set
			{
                _helperTextSub2 = value;
			}
		}

		string _helperSubAttributedText2;
		public string HelperSubAttributedText2
		{
			get
			{
				return _helperSubAttributedText2;
			}
			set
			{
                _helperSubAttributedText2 = value;
			}
		}


		string _helperTextSub3;
		public string HelperTextSub3
		{
			get
			{
				return _helperTextSub3;
			}
			set
			{
                _helperTextSub3 = value;
			}
		}

		string _helperSubAttributedText3;
		public string HelperSubAttributedText3
		{
			get
			{
				return _helperSubAttributedText3;
			}
			set
			{
                _helperSubAttributedText3 = value;
			}
		}

        /// <summary>
        /// Commands bound from the view model and run when a span is tapped; they are null-checked
        /// at call time, so a missing binding makes a tap do nothing.
        /// </summary>
        public IMvxCommand JoinCommand { get; set; }
		public IMvxCommand SignInCommand { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
            }
            catch (Exception ex)
            {
            }

            SetContentView(Resource.Layout.activity_membership_info);

           // Status bar colouring needs API level 21 or later; on those versions the separate
           // shadow view is also hidden.
           if ((int)Build.VERSION.SdkInt >= 21)
			{
				Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
				Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 32, 55, 79));
				FindViewById<View>(Resource.Id.shadow).Visibility = ViewStates.Gone;
			}

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.quaravel_membership);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

			_helperSubTextViewWithMobileCheckout = FindViewById<TextView>(Resource.Id.membership_info_subText);
			_helperSubTextViewWithMobileCheckout2 = FindViewById<TextView>(Resource.Id.membership_info_subText2);
			_helperSubTextViewWithoutMobileCheckout = FindViewById<TextView>(Resource.Id.membership_info_subText3);
			_helperSubTextViewWithoutMobileCheckout3 = FindViewById<TextView>(Resource.Id.membership_info_subText4);

            // Each binding targets a plain property of this activity, so view model values arrive
            // only through these setters.
            var set = this.CreateBindingSet<MembershipInfoActivity, MembershipInfoViewModel>();

            set.Bind(this).For(a => a.HelperTextSub).To(vm => vm.HelperTextSub);
            set.Bind(this).For(a => a.HelperSubAttributedText).To(vm => vm.HelperTextSubAttributedText);

            set.Bind(this).For(a => a.HelperTextSub2).To(vm => vm.HelperTextSub2);
            set.Bind(this).For(a => a.HelperSubAttributedText2).To(vm => vm.HelperTextSubAttributedText2);

            set.Bind(this).For(a => a.HelperSubAttributedText3).To(vm => vm.HelperTextSubAttributedText3);
            set.Bind(this).For(a => a.HelperTextSub3).To(vm => vm.HelperTextSub3);

			set.Bind(this).For(a => a.JoinCommand).To(vm => vm.JoinCommand);
			set.Bind(this).For(a => a.SignInCommand).To(vm => vm.SignInCommand);

            // Apply pushes the view model's current values into the properties, and
            // ResetAttributedText below depends on that; calling it before Apply would find them
            // unset and leave the views unchanged.
            set.Apply();
           

            ResetAttributedText();

        }

		/// <summary>
		/// The toolbar's up button closes this activity; other items go to the base class.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					{
						Finish();
						return true;
					}
			}

			return base.OnOptionsItemSelected(item);
		}

        /// <summary>
        /// Builds the tappable spans. A block is skipped when either its full text or its phrase is
        /// null or whitespace, which leaves that view's layout text in place.
        /// </summary>
        void ResetAttributedText()
        {
            if (!String.IsNullOrWhiteSpace(_helperTextSub) && !String.IsNullOrWhiteSpace(_helperSubAttributedText))
            {
                var spannableString = new SpannableString(_helperTextSub);

                var myClickableSpan = new MyClickableSpan(this);

                myClickableSpan.Click += (w) =>
                {
                    JoinCommand?.Execute();
                };

                // The span covers the first occurrence of the phrase: for full text "Not a member?
                // Join now" and phrase "Join now", position is 14 and the span ends at 22.
                var position = _helperTextSub.IndexOf(_helperSubAttributedText);

                // ExclusiveExclusive keeps text inserted at either edge outside the span.
                spannableString.SetSpan(
                    myClickableSpan,
                    position,
                    (position + _helperSubAttributedText.Length),
                    SpanTypes.ExclusiveExclusive);

                _helperSubTextViewWithMobileCheckout.TextFormatted = spannableString;
                // LinkMovementMethod lets the TextView pass taps on to the clickable span; without
                // it the span would not react.
                _helperSubTextViewWithMobileCheckout.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            }

			if (!String.IsNullOrWhiteSpace(_helperTextSub2) && !String.IsNullOrWhiteSpace(_helperSubAttributedText2))
			{
                var spannableString = new SpannableString(_helperTextSub2);

                var myClickableSpan = new MyClickableSpan(this);

				myClickableSpan.Click += (w) =>
				{
                    SignInCommand?.Execute();
				};

				var position = _helperTextSub2.IndexOf(_helperSubAttributedText2);

				spannableString.SetSpan(
					myClickableSpan,
					position,
                    (position + _helperSubAttributedText2.Length),
					SpanTypes.ExclusiveExclusive);

                _helperSubTextViewWithMobileCheckout2.TextFormatted = spannableString;
                _helperSubTextViewWithMobileCheckout2.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
			}

			// The same first text pair and JoinCommand again, this time for the third view.
			if (!String.IsNullOrWhiteSpace(_helperTextSub) && !String.IsNullOrWhiteSpace(_helperSubAttributedText))
			{
				var spannableString = new SpannableString(_helperTextSub);

				var myClickableSpan = new MyClickableSpan(this);

				myClickableSpan.Click += (w) =>
				{
					JoinCommand?.Execute();
				};

				var position = _helperTextSub.IndexOf(_helperSubAttributedText);

				spannableString.SetSpan(
					myClickableSpan,
					position,
					(position + _helperSubAttributedText.Length),
					SpanTypes.ExclusiveExclusive);

				_helperSubTextViewWithoutMobileCheckout.TextFormatted = spannableString;
				_helperSubTextViewWithoutMobileCheckout.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
			}

			// The third pair drives the fourth view and, like the second pair, runs SignInCommand.
			if (!String.IsNullOrWhiteSpace(_helperTextSub3) && !String.IsNullOrWhiteSpace(_helperSubAttributedText3))
			{
                var spannableString = new SpannableString(_helperTextSub3);

                var myClickableSpan = new MyClickableSpan(this);

				myClickableSpan.Click += (w) =>
				{
					SignInCommand?.Execute();
				};

				var position = _helperTextSub3.IndexOf(_helperSubAttributedText3);

                spannableString.SetSpan(
					myClickableSpan,
					position,
                    (position + _helperSubAttributedText3.Length),
					SpanTypes.ExclusiveExclusive);

                _helperSubTextViewWithoutMobileCheckout3.TextFormatted = spannableString;
                _helperSubTextViewWithoutMobileCheckout3.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
			}
		}

    }
}
