/*
 * Checks an email's pattern and asks the portal whether it is free under the current system and
 * tenant.
 */
using VelraTra.API.Interfaces;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace VelraTra.Helpers;

public class EmailValidationHelper : IEmailValidationHelper
{
    readonly ISelectedSystemManager _selectedSystemManager;
    IPortalRepository _portalRepository;

    public EmailValidationHelper(IPortalRepository portalRepository, ISelectedSystemManager selectedSystemManager)
    {
        _portalRepository = portalRepository;
        _selectedSystemManager = selectedSystemManager;
    }

	public bool IsEmailValid(string email)
	{
        return Regex.IsMatch(email, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
    }

    public async Task<bool> IsEmailAvailable(string email)
    {
        var result = await _portalRepository.ValidateEmail(email, _selectedSystemManager.SystemId, _selectedSystemManager.Tenant);
        return result.IsUsernameAvailable;
    }
}
