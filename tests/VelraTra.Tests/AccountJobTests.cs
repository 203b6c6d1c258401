/*
 * Drives the real app pages on a simulated phone, one fresh session per test, and checks both the
 * screen and the gateway's stored records for account edits, pass purchases, trip history,
 * notification opt-ins and push registration. Each test starts from SignedIn, which leaves the
 * rider on the Profile tab; the helpers then open password-guarded editors, answer alerts and tap
 * controls by their on-screen numbers. Most steps wait with See for text to appear, and a few
 * results that are saved after the screen moves on are polled instead.
 */
using PhoneHost;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// The account jobs of a signed-in rider (rider@example.com, Madison annual pass, Visa on file),
/// from the start through the app's own pages against the gateway stand-in.
/// </summary>
public class AccountJobTests
{
    private static async Task<RiderSession> SignedIn(Action<PhoneSettings> configure = null)
    {
        // The optional configure callback changes the phone before the app starts, as the
        // denied-push test does; the onboarding Skip and the Profile tab then bring every test to
        // the same starting screen.
        var rider = await RiderSession.Start(configure);
        await rider.See("Skip");
        await rider.Phone.Tap("Skip");
        await rider.See("Get a pass");
        await rider.Idle();
        await rider.SignIn("rider@example.com", "pass1234");
        await rider.Phone.Tab("Profile");
        await rider.See("Manage passes");
        return rider;
    }

    /// <summary>
    /// Looks the record up again on each call, so an assertion made after a save reads the
    /// gateway's current values for UserId 1001.
    /// </summary>
    private static Gateway.User Rider(RiderSession rider) => rider.Store.Users.Single(u => u.UserId == 1001);

    /// <summary>Taps the n-th control of a kind on screen (the n-th "Edit" link, the n-th switch).</summary>
    private static Task TapNth(RiderSession rider, Func<Control, bool> match, int n) =>
        rider.Phone.Tap(rider.Phone.Controls().Where(match).ElementAt(n).Number.ToString());

    /// <summary>The rider's Edit links go through the password check first.</summary>
    private static async Task OpenEdit(RiderSession rider, int which)
    {
        // which picks among the Edit links in screen order: 0 opens account info and 1 opens
        // payment info, as the tests below use them.
        await TapNth(rider, c => c.Text == "Edit", which);
        await rider.See("Please confirm your password");
        await rider.Phone.Fill("Password", "pass1234");
        await rider.Phone.Submit();
        await rider.See("Save");
    }

    /// <summary>Waits for an alert, answers it and gives its message.</summary>
    private static async Task<string> Alert(RiderSession rider)
    {
        await rider.See("[Alert]");
        // Last is the newest alert, so an older alert still open does not hide the one this step
        // raised.
        var message = rider.Phone.Alerts.Last().Message;
        await rider.Phone.Answer("OK");
        return message;
    }

    [Fact]
    public async Task EditAccountInfo_SavedAtGatewayAndShownOnProfile()
    {
        await using var rider = await SignedIn();
        await OpenEdit(rider, 0);

        await rider.Phone.Type("First name", "Annie");
        await rider.Phone.Type("Last name", "Ryder");
        await rider.Phone.Tap("Save");

        Assert.Equal("Your profile has been updated.", await Alert(rider));
        await rider.See("Annie Ryder");
        // The gateway record is checked as well as the screen, so a name shown only locally would
        // fail here.
        Assert.Equal(("Annie", "Ryder"), (Rider(rider).FirstName, Rider(rider).LastName));
    }

    [Theory]
    [InlineData("casual@example.com", "", "An account with this email already exists.")]
    [InlineData("not-an-email", "abc", "\n• Please enter a valid email address.\n\n• Please enter a password.")]
    public async Task EditAccountInfo_RefusedShowsMessageAndKeepsAccount(string email, string password, string message)
    {
        await using var rider = await SignedIn();
        await OpenEdit(rider, 0);

        await rider.Phone.Type("Email", email);
        await rider.Phone.Type("Password", password);
        await rider.Phone.Tap("Save");

        // The message is compared whole, including the bullet and newline layout of the validation
        // list in the second case.
        Assert.Equal(message, await Alert(rider));
        // A refused save leaves the stored email and password as they were before the edit.
        Assert.Equal("rider@example.com", Rider(rider).Email);
        Assert.Equal("pass1234", Rider(rider).Password);
    }

    [Theory]
    [InlineData("5555555555554444", "Your payment information has been updated.", "4444", "MasterCard (*4444)")]
    [InlineData("4000000000000002", "The card was declined.", "4242", "Visa (*4242)")]
    [InlineData("4242424242424241", "The card number is not valid.", "4242", "Visa (*4242)")]
    public async Task EditPaymentInfo_GatewayKeepsTheCardItAccepts(string number, string message, string lastFour, string shown)
    {
        await using var rider = await SignedIn();
        await OpenEdit(rider, 1);

        await rider.Phone.Type("Card number", number);
        // The expiry is always February, four years ahead, written as a two-digit year, so the
        // date stays in the future whenever the test runs.
        await rider.Phone.Type("MM/YY", "02/" + (DateTime.Today.Year + 4) % 100);
        await rider.Phone.Type("CVC", "123");
        await rider.Phone.Type("Billing zip code", "53703");
        await rider.Phone.Tap("Save");

        Assert.Equal(message, await Alert(rider));
        // Only the first card is kept, so the stored last four change to 4444; the declined and
        // invalid cards leave the Visa ending 4242 in place.
        Assert.Equal(lastFour, Rider(rider).Card.LastFour);
        if (lastFour == "4444")
            Assert.Equal((2, DateTime.Today.Year + 4), (Rider(rider).Card.ExpirationMonth, Rider(rider).Card.ExpirationYear));
        else
            await rider.Phone.Back();
        // The profile reads the card the app now holds for the rider.
        await rider.See(shown);
    }

    /// <summary>Opening Manage passes with auto-renew on saves the switch once (its Toggled fires as the page loads it).</summary>
    private static async Task OpenManagePasses(RiderSession rider)
    {
        await rider.Phone.Tap("Manage passes");
        // This alert comes from the page load itself, before any tap, and must be answered before
        // the page takes input.
        await rider.See("Settings saved");
        await rider.Phone.Answer("OK");
    }

    private static async Task AgreeAndBuy(RiderSession rider, string success)
    {
        await rider.See("Buy now");
        // Single throws unless exactly one checkbox is shown; the box is tapped only when the
        // screen does not already show it ticked, so a pre-ticked box is not cleared.
        if (rider.Phone.Controls().Single(c => c.Kind == "checkbox") is { } agree && !rider.Phone.Screen().Contains("checkbox [x]"))
            await rider.Phone.Tap(agree.Number.ToString());
        await rider.Phone.Tap("Buy now");
        await rider.See(success);
    }

    [Fact]
    public async Task ManagePasses_RenewExtendsThePassAtTheGateway()
    {
        await using var rider = await SignedIn();
        var pass = rider.Store.Subscriptions.Single(s => s.UserId == 1001);
        var expiration = pass.ExpirationDate;

        await OpenManagePasses(rider);
        await rider.Phone.Tap("Renew pass");
        await rider.See("Annual Membership $99.00");
        await rider.Phone.Tap("Annual Membership $99.00");
        await rider.See("Add pass to account");
        await rider.Phone.Tap("Add pass to account");
        await AgreeAndBuy(rider, "Your pass has been renewed.");

        // An annual renewal moves the same subscription's expiry on by 365 days rather than adding
        // a new pass.
        Assert.Equal(expiration.AddDays(365), pass.ExpirationDate);
        // Any alerts the renewal leaves open are answered one by one until none remain.
        while (rider.Phone.Alerts.Count > 0)
            await rider.Phone.Answer("OK");
    }

    [Fact]
    public async Task ManagePasses_AddPassForAnotherRider()
    {
        await using var rider = await SignedIn();

        await OpenManagePasses(rider);
        await rider.Phone.Tap("Add a pass");
        await rider.See("Day Pass $8.00");
        // Annual Membership does not appear in the add list.
        Assert.DoesNotContain("Annual Membership", rider.Phone.Screen());
        await rider.Phone.Tap("Day Pass $8.00");
        await rider.See("1 bike(s)");
        // The $16.00 that follows is two bikes at $8.00, so this tap adds one bike to the day
        // pass.
        await rider.Phone.Tap("Image");
        await rider.See("$16.00");
        await rider.Phone.Tap("Add pass to account");
        await rider.See("By riding you agree");
        await rider.Phone.Tap("Agree");
        // Each rider must agree to the terms: once for the buyer and again after the second
        // rider's name is entered.
        await rider.See("Rider 2");
        await rider.Phone.Type("First name", "Bea");
        await rider.Phone.Type("Last name", "Rider");
        await rider.See("By riding you agree");
        await rider.Phone.Tap("Agree");
        await AgreeAndBuy(rider, "Your additional passes have been purchased.");

        // The added pass is the rider's only subscription with a parent, which tells it apart from
        // the annual pass.
        var added = rider.Store.Subscriptions.Single(s => s.UserId == 1001 && s.ParentSubscriptionId != null);
        Assert.Equal(("day", "Bea Rider"), (added.PlanId, added.RiderName));
        await rider.Phone.Answer("OK");
        await rider.Phone.Tab("Profile");
        await rider.Phone.Tap("Manage passes");
        await rider.See("Available additional passes");
        // Index 1 is the text after the heading, so this only passes if Day Pass is listed under
        // the additional passes.
        Assert.Contains("Day Pass", rider.Phone.Screen().Split("Available additional passes")[1]);
    }

    [Fact]
    public async Task Activity_ShowsTheTripAndItsDetails()
    {
        await using var rider = await SignedIn();

        await rider.Phone.Tap("Activity");
        await rider.See("14 mins");
        await rider.Phone.Tap(rider.Phone.Controls().First(c => c.Text.Contains("14 mins")).Number.ToString());

        await rider.See("Trip summary");
        Assert.Contains("State St & Capitol Square", rider.Phone.Screen());
        Assert.Contains("Union South", rider.Phone.Screen());
    }

    [Fact]
    public async Task Settings_TextAndEmailOptInsSavedAtTheGateway()
    {
        await using var rider = await SignedIn();
        var (sms, email) = (Rider(rider).OptInSms, Rider(rider).OptInEmail);

        await rider.Phone.Tap("Settings");
        await rider.See("Send text notifications");
        // Switch 0 is push (see the push test); switches 1 and 2 flip the text and email opt-ins.
        await TapNth(rider, c => c.Kind == "switch", 1);
        await TapNth(rider, c => c.Kind == "switch", 2);
        await rider.Phone.Back();

        await rider.See("Manage passes");
        // The opt-ins are saved after the page closes, so this polls up to 50 times at 100 ms,
        // about five seconds, and waits on the text opt-in alone.
        for (var i = 0; i < 50 && Rider(rider).OptInSms == sms; i++)
            await Task.Delay(100);
        Assert.Equal((!sms, !email), (Rider(rider).OptInSms, Rider(rider).OptInEmail));
    }

    [Fact]
    public async Task Push_SignedInDeviceRegistersAndTurningPushOffDeletesIt()
    {
        await using var rider = await SignedIn();
        // Registration happens on its own after sign-in, so the store is polled for up to about
        // five seconds.
        for (var i = 0; i < 50 && rider.Store.Pushes.Count == 0; i++)
            await Task.Delay(100);
        // Assert.Single also fails if the device registered twice.
        Assert.Contains("username:rider@example.com", Assert.Single(rider.Store.Pushes).Tags);

        await rider.Phone.Tap("Settings");
        await rider.See("Send push notifications");
        await TapNth(rider, c => c.Kind == "switch", 0);
        await rider.Phone.Back();

        // Deleting the registration happens after leaving Settings, so this waits until the store
        // is empty or the polling runs out.
        for (var i = 0; i < 50 && rider.Store.Pushes.Count > 0; i++)
            await Task.Delay(100);
        Assert.Empty(rider.Store.Pushes);
        Assert.False(Rider(rider).OptInPush);
    }

    [Fact]
    public async Task Push_DeniedAccessShowsMessageAndRegistersNothing()
    {
        // The phone is told to refuse push access, so the alert below appears on sign-in without
        // any tap.
        await using var rider = await SignedIn(settings => settings.PushAccess = "Denied");

        Assert.Equal("Push notifications are turned off for this app. Turn them on in Settings.", await Alert(rider));
        Assert.Empty(rider.Store.Pushes);
    }
}
