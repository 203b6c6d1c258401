/*
 * Contract for a prompt with one input field; the outcome is reported through the success or
 * cancel command, and errorMessage is optional.
 */
using MvvmCross.Core.ViewModels;

namespace VelraTra.Dependencies
{
    public interface ICheckoutPrompterDependency
    {
        void Prompt(string title, string detailsText, string fieldLabel,
            IMvxCommand successCommand, IMvxCommand cancelCommand,
            string errorMessage = null);
    }
}
