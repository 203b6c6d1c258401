/*
 * Drives the whole app through PhoneHost by taps, typing, swipes and tab switches, then checks
 * what the screen shows and what the gateway's Store recorded. Each test starts its own
 * RiderSession and disposes it through await using, so no test sees another's gateway records or
 * phone storage. StartOnMap takes most tests past the walkthrough to a loaded map. The location
 * test starts its session directly, because its prompt comes first.
 */
using Gateway;
using Microsoft.Maui.ApplicationModel;
using PhoneHost;
using VelraTra.Resources.Translations;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// All locations, the Info and Support tabs and the location prompt, each run from the start on a
/// fresh phone against its own gateway.
/// </summary>
public class PlacesJobTests
{
    /// <summary>Starts the app, skips the walkthrough and waits for the default program's stations.</summary>
    private static async Task<RiderSession> StartOnMap(Action<PhoneSettings> configure = null)
    {
        var rider = await RiderSession.Start(configure);
        await rider.See("Skip");
        await rider.Phone.Tap("Skip");
        // A Madison pin on screen is taken as the sign that the default program's stations have
        // loaded.
        await rider.See("pin State St & Capitol Square");
        return rider;
    }

    #region All locations

    [Fact]
    public async Task All_locations_lists_the_programs_and_the_chosen_one_loads_on_the_map()
    {
        await using var rider = await StartOnMap();

        await rider.Phone.Tab("Info");
        await rider.Phone.Tap(AppResources.AllLocationsPageHeader);
        // Each list row shows a program's name followed by its city and state.
        await rider.See("QuaraVel Madison Madison, WI");
        await rider.See("QuaraVel Denver Denver, CO");
        await rider.Phone.Tap("QuaraVel Denver");

        // Every Denver station in the gateway's store must get a pin and the Madison pins must be
        // gone, so the map switched programs rather than adding to them.
        foreach (var station in rider.Store.System("quaravel_denver").Stations)
            await rider.See("pin " + station.Name);
        var screen = rider.Phone.Screen();
        Assert.Contains("*Map*", screen);
        Assert.DoesNotContain("pin State St", screen);
        Assert.Empty(rider.Phone.Errors);
    }

    [Fact]
    public async Task All_locations_filter_matches_the_start_of_a_name_or_city()
    {
        await using var rider = await StartOnMap();
        await rider.Phone.Tab("Info");
        await rider.Phone.Tap(AppResources.AllLocationsPageHeader);
        await rider.See("QuaraVel Denver Denver, CO");

        // The filter matches starts of words: "den" keeps Denver by its city, and "QuaraVel M"
        // keeps Madison by its name. "adison" matches neither a name start nor a city start, so
        // both rows go.
        await rider.Phone.Type(AppResources.FilterLabel, "den");
        await rider.Gone("Madison, WI");
        await rider.See("Denver, CO");

        await rider.Phone.Type(AppResources.FilterLabel, "QuaraVel M");
        await rider.See("Madison, WI");
        await rider.Gone("Denver, CO");

        await rider.Phone.Type(AppResources.FilterLabel, "adison");
        await rider.Gone("Madison, WI");
        // Denver already left the list at the "QuaraVel M" step, so a plain check suffices once
        // Madison is gone.
        Assert.DoesNotContain("Denver, CO", rider.Phone.Screen());
    }

    #endregion

    #region Info tab

    [Fact]
    public async Task Info_tab_shows_about_the_program_with_its_terms_about_QuaraVel_and_the_walkthrough()
    {
        await using var rider = await StartOnMap();
        var madison = rider.Store.System("quaravel_madison");

        await rider.Phone.Tab("Info");
        await rider.Phone.Tap("About QuaraVel Madison");
        await rider.See("QuaraVel Madison Website");
        await rider.Phone.Tap("QuaraVel Madison Website");
        // The website link opens the browser at the gateway's static about page for the program.
        await rider.See($"[Browser] {rider.BaseUrl}static/quaravel_madison/about");
        await rider.Phone.Tap(AppResources.TermsAndConditions);
        // The terms page shows the program's EULA text stored under the "en-us" key.
        await rider.See(madison.Eula["en-us"]);

        // Two Backs leave the terms page and then the About page, returning to the Info tab list.
        await rider.Phone.Back();
        await rider.Phone.Back();
        await rider.Phone.Tap(AppResources.AboutQuaraVelPageTitle);
        await rider.See(AppResources.AboutQuaraVelPageParagraph);
        await rider.Phone.Tap(AppResources.HowItWorks);
        await rider.See("AppWalkthroughPage");
        // slide runs from 1 to 4, so four left swipes are made before the OK button is expected.
        for (var slide = 1; slide < 5; slide++)
            await rider.Phone.Swipe("left");
        await rider.See(AppResources.OkGotIt);
        await rider.Phone.Tap(AppResources.OkGotIt);
        await rider.Gone("AppWalkthroughPage");
        await rider.See(AppResources.AboutQuaraVelPageParagraph);
        Assert.Empty(rider.Phone.Errors);
    }

    #endregion

    #region Support tab

    [Fact]
    public async Task Support_tab_calls_emails_and_opens_the_website_of_the_program()
    {
        await using var rider = await StartOnMap();
        var madison = rider.Store.System("quaravel_madison");

        await rider.Phone.Tab("Support");
        await rider.Phone.Tap("Call QuaraVel Madison");
        await rider.See("[PhoneDialer] " + madison.PhoneNumber);
        await rider.Phone.Tap("Email QuaraVel Madison");
        await rider.See("[Email] to " + madison.Email);
        await rider.Phone.Tap("QuaraVel Madison website");
        await rider.See($"[Browser] {rider.BaseUrl}static/quaravel_madison/faq");
    }

    [Fact]
    public async Task Repair_request_reaches_the_gateway_and_shows_the_snackbar()
    {
        await using var rider = await StartOnMap();
        // Single throws unless exactly one issue type has this description, which fixes the id
        // expected on the line item.
        var flatTire = rider.Store.System("quaravel_madison").BikeIssueTypes.Single(i => i.Description == "Flat tire");

        await rider.Phone.Tab("Support");
        await rider.Phone.Tap("Make a Repair Request");
        await rider.See("Flat tire");
        await rider.Phone.Type(AppResources.BikeNumber, "1001");
        await rider.Phone.Tap("Flat tire");
        await rider.Phone.Type(AppResources.DescribeTheRepairPlaceholder, "Front tire is flat");
        await rider.Phone.Tap(AppResources.SubmitRequest);

        await rider.See("[Snackbar] " + AppResources.RepairRequestSubmittedSnackbarMessage);
        await rider.See("pin State St & Capitol Square");
        var request = Assert.IsType<RepairBody>(Assert.Single(rider.Store.RepairRequests));
        Assert.Equal("quaravel_madison", request.SystemId);
        Assert.Equal("Front tire is flat", request.Notes);
        var line = Assert.Single(request.RepairRequestBikeLineItems);
        Assert.Equal(("1001", flatTire.Id), (line.BikeNumber, line.BikeIssueTypeId));
    }

    /// <summary>
    /// Rows: no issue chosen, no bike number, and a bike number that the submit step refuses; each
    /// expects its own message key.
    /// </summary>
    [Theory]
    [InlineData("1001", null, "RepairRequestFormSelectOptionsValidationMessage")]
    [InlineData(null, "Brakes", "RepairRequestFormBikeNumberRequiredValidationMessage")]
    [InlineData("9999", "Brakes", "RepairRequestFormSubmitError")]
    public async Task Repair_request_that_is_incomplete_or_refused_shows_why_and_sends_nothing(string bikeNumber, string issue, string messageKey)
    {
        await using var rider = await StartOnMap();

        await rider.Phone.Tab("Support");
        await rider.Phone.Tap("Make a Repair Request");
        await rider.See("Flat tire");
        if (bikeNumber != null)
            await rider.Phone.Type(AppResources.BikeNumber, bikeNumber);
        if (issue != null)
            await rider.Phone.Tap(issue);
        await rider.Phone.Tap(AppResources.SubmitRequest);

        // The message is looked up by key in the app's resources, so the check follows whatever
        // text the current culture gives.
        var expected = AppResources.ResourceManager.GetString(messageKey);
        await rider.See("[Alert]");
        var alert = Assert.Single(rider.Phone.Alerts);
        // Newlines, bullet characters and spaces are trimmed from both ends, so a message shown as
        // a bulleted line still equals the plain resource string.
        Assert.Equal(expected, alert.Message.Trim('\n', '\u2022', ' '));
        // A refusal must leave the gateway's repair list empty.
        Assert.Empty(rider.Store.RepairRequests);

        await rider.Phone.Answer(AppResources.Ok);
        await rider.See("Submit request");
        Assert.DoesNotContain("[Snackbar]", rider.Phone.Screen());
    }

    #endregion

    #region Location prompt

    [Fact]
    public async Task Location_prompt_shows_while_location_is_denied_and_continues_once_it_is_allowed()
    {
        // Started without StartOnMap because the location prompt shows before the walkthrough.
        await using var rider = await RiderSession.Start(phone => phone.LocationPermission = PermissionStatus.Denied);
        await rider.See("LocationPromptPage");

        await rider.Phone.Tap("Continue");
        await rider.See(AppResources.LocationPromptMessage);
        // Choosing Settings opens the phone's settings but leaves the prompt in place, as Not now
        // does below.
        await rider.Phone.Answer(AppResources.Settings);
        await rider.See("[Settings] the phone's settings");
        Assert.Contains("LocationPromptPage", rider.Phone.Screen());

        await rider.Phone.Tap("Continue");
        await rider.See(AppResources.LocationPromptMessage);
        await rider.Phone.Answer(AppResources.NotNow);
        Assert.Contains("LocationPromptPage", rider.Phone.Screen());

        // The permission is changed on the running phone, so the next Continue moves on to the
        // walkthrough.
        rider.Phone.Settings.LocationPermission = PermissionStatus.Granted;
        await rider.Phone.Tap("Continue");
        await rider.See("Skip");
        await rider.Phone.Tap("Skip");
        await rider.See("pin State St & Capitol Square");
        Assert.DoesNotContain("LocationPromptPage", rider.Phone.Screen());
    }

    #endregion
}
