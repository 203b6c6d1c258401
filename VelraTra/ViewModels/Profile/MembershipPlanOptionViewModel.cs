/*
 * Represents one membership plan in a list, with a bindable Name, Description and expanded flag
 * that ExpandItemCommand toggles.
 */
using MvvmCross.Core.ViewModels;

namespace VelraTra.ViewModels.Profile
{
	public class MembershipPlanOptionViewModel : BaseViewModel
	{
		private string _name;
		private string _description;
		private bool _isOptionExpanded;

		/// <summary>
		/// Price, PlanId, Url, IsTaxable and Currency are plain auto-properties and raise no change
		/// notification.
		/// </summary>
		public double Price { get; set; }

		public string PlanId { get; set; }

		public string Url { get; set; }

		public bool IsTaxable { get; set; }

		public string Currency { get; set; }

		public string Name 
		{
			get { return _name; }
			set 
			{
				_name = value;
				this.RaisePropertyChanged(() => Name);
			}
		}

		public string Description 
		{
			get { return _description; }
			set 
			{
				_description = value;
				this.RaisePropertyChanged(() => Description);
			}
		}

		public string FormattedPrice
		{
			get
			{
				// Formatted with the current culture's currency format, so 12.5 shows as $12.50
				// under en-US.
				return Price.ToString("c");
			}
		}

		public bool IsOptionExpanded
		{
			get { return _isOptionExpanded; }
			set 
			{
				_isOptionExpanded = value;
				this.RaisePropertyChanged(() => IsOptionExpanded);
			}
		}

		public IMvxCommand ExpandItemCommand
		{
			get { return new MvxCommand(() => IsOptionExpanded = !IsOptionExpanded); }
		}
	}
}
