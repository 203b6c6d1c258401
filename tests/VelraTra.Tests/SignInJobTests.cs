/*
 * Drives the app end to end through a RiderSession, from the opening screen onward. Each test
 * awaits See on the text it expects before going on. Start and StartSignedIn hold the shared
 * opening steps and wait a second after the map or sign-in, so the app's own return to the Map tab
 * is over before the test taps elsewhere. GatewayConsole copies Console output into a buffer for
 * the span of one action, so a test can check what the in-process gateway wrote.
 */
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// Signing in and out through the identity page, resetting a password, verifying credentials and
/// deleting the account, run from the start as a rider would.
/// </summary>
public class SignInJobTests
{
    /// <summary>
    /// One refusal text serves sign-in, re-verification before editing, and signing in after the
    /// account is deleted.
    /// </summary>
    private const string Refused = "The email or password is not correct.";

    private static async Task<RiderSession> Start()
    {
        // Skips the opening screen and waits for the map; "Map (" matches only the start of the
        // map title.
        var rider = await RiderSession.Start();
        await rider.See("Skip");
        await rider.Phone.Tap("Skip");
        await rider.See("Map (");
        // The start goes on loading the program after the map shows and returns to the Map tab.
        await rider.Phone.Settle(TimeSpan.FromSeconds(1));
        return rider;
    }

    /// <summary>Signs in and opens the Profile tab with the rider's details on it.</summary>
    private static async Task<RiderSession> StartSignedIn(string username, string password, string name)
    {
        var rider = await Start();
        await rider.SignIn(username, password);
        // After a successful sign-in the tab that read Sign In reads Profile, so this text shows
        // sign-in went through.
        await rider.See("| Profile");
        // Signing in returns to the Map tab and loads the rider there before the Profile tab is used.
        await rider.Phone.Settle(TimeSpan.FromSeconds(1));
        await rider.Phone.Tab("Profile");
        // The rider's name on the Profile tab shows the profile data for this account has loaded.
        await rider.See(name);
        return rider;
    }

    [Fact]
    public async Task Wrong_password_stays_on_the_page_right_one_makes_the_tab_Profile_and_sign_out_returns_it()
    {
        await using var rider = await Start();

        await rider.SignIn("rider@example.com", "wrong");
        await rider.See(Refused);
        // The screen still carries "*Sign In*", so the refusal left the app on the sign-in page.
        Assert.Contains("*Sign In*", rider.Phone.Screen());

        // Only the password is filled again; the username typed by SignIn stays in its field.
        await rider.Phone.Fill("Password", "pass1234");
        await rider.Phone.Submit();
        await rider.See("| Profile");
        // Same settle as in StartSignedIn, before the Profile tab is opened.
        await rider.Phone.Settle(TimeSpan.FromSeconds(1));
        await rider.Phone.Tab("Profile");
        await rider.See("Annual Membership");
        Assert.Contains("Ann Rider", rider.Phone.Screen());
        Assert.Contains("Additional passes: 0", rider.Phone.Screen());

        // Signing out shows a notice that must be answered before the Sign In page, with its
        // Username field, comes back.
        await rider.Phone.Tap("Sign out");
        await rider.See("You have been signed out.");
        await rider.Phone.Answer("OK");
        await rider.See("*Sign In*");
        await rider.See("field Username");
    }

    /// <summary>
    /// Three cases: a known account gets a reset mail line, an unknown one gets a different gateway
    /// line, and a malformed address is refused in the app, so its expected line is null.
    /// </summary>
    [Theory]
    [InlineData("casual@example.com", "If an account exists for this email", "Password reset mail for casual@example.com")]
    [InlineData("nobody@example.com", "Please check the email address", "Password reset asked for unknown account 'nobody@example.com'")]
    [InlineData("not-an-email", "Please enter a valid email address.", null)]
    public async Task Reset_password_sends_the_request_for_a_valid_email_and_shows_the_code_message(string email, string message, string gatewayLine)
    {
        await using var rider = await Start();
        // The Sign In tab is opened by name because Start leaves the app on the Map tab.
        await rider.Phone.Tab("Sign In");
        await rider.See("Forgot password?");
        await rider.Phone.Tap("Forgot password?");
        // The form's program is the one the app has chosen, once the page has loaded the list.
        await rider.See(": QuaraVel Madison (one of");

        await rider.Phone.Type("Email", email);
        // Only the tap and the wait for the message run inside GatewayConsole, so the captured
        // text covers just this request's span.
        var gateway = await GatewayConsole(async () =>
        {
            await rider.Phone.Tap("Reset password");
            await rider.See(message);
        });

        // A null line means the request must not reach the gateway, checked by the absence of any
        // "Password reset" line.
        if (gatewayLine == null)
            Assert.DoesNotContain("Password reset", gateway);
        else
            Assert.Contains(gatewayLine, gateway);
    }

    [Fact]
    public async Task Editing_the_profile_asks_for_the_password_again_and_opens_the_editor_once_verified()
    {
        await using var rider = await StartSignedIn("rider@example.com", "pass1234", "Ann Rider");

        await rider.Phone.Tap("Edit");
        // Edit first asks for the password again; a wrong one keeps VerifyCredentialsPage on
        // screen with the sign-in refusal text.
        await rider.See("Please confirm your password");
        await rider.Phone.Fill("Password", "nope");
        await rider.Phone.Submit();
        await rider.See(Refused);
        Assert.Contains("VerifyCredentialsPage", rider.Phone.Screen());

        await rider.Phone.Fill("Password", "pass1234");
        await rider.Phone.Submit();
        await rider.See("Edit profile info");
        Assert.Contains("\"First name\": Ann", rider.Phone.Screen());
    }

    [Fact]
    public async Task Not_you_on_the_verify_page_signs_out_to_the_Sign_In_tab()
    {
        await using var rider = await StartSignedIn("rider@example.com", "pass1234", "Ann Rider");

        await rider.Phone.Tap("Edit");
        // The verify page offers a link named after the signed-in rider; tapping it signs out
        // instead of verifying.
        await rider.See("Not Ann?");
        await rider.Phone.Tap("Not Ann?");

        await rider.See("*Sign In*");
        await rider.See("field Username");
    }

    [Fact]
    public async Task Deleting_the_account_removes_the_user_at_the_gateway_and_signs_the_app_out()
    {
        await using var rider = await StartSignedIn("rider@example.com", "pass1234", "Ann Rider");

        await OpenDeleteAndConfirm(rider);
        await rider.See("Your account has been deleted.");
        // The Sign In tab is back before the notice is answered.
        Assert.Contains("| Sign In", rider.Phone.Screen());
        await rider.Phone.Answer("OK");

        // The identity server no longer knows the rider.
        await rider.SignIn("rider@example.com", "pass1234");
        await rider.See(Refused);
    }

    [Theory]
    [InlineData("late@example.com", "late1234", "Cal Late", "Your account is not in good standing.")]
    [InlineData("blocked@example.com", "block1234", "Dee Blocked", "Your account could not be deleted. Please call customer service.")]
    public async Task Deleting_an_account_the_gateway_refuses_shows_its_reason_and_stays_on_the_page(string username, string password, string name, string message)
    {
        await using var rider = await StartSignedIn(username, password, name);

        await OpenDeleteAndConfirm(rider);
        await rider.See(message);
        await rider.Phone.Answer("OK");
        // After the refusal is dismissed the app is still on DeleteAccountPage.
        Assert.Contains("DeleteAccountPage", rider.Phone.Screen());
    }

    /// <summary>
    /// Goes from Settings to Delete account to Delete my account and confirms the final warning;
    /// callers check the outcome.
    /// </summary>
    private static async Task OpenDeleteAndConfirm(RiderSession rider)
    {
        await rider.Phone.Tap("Settings");
        await rider.See("Delete account");
        await rider.Phone.Tap("Delete account");
        await rider.See("Delete my account");
        // Leaving the settings page saves them and reloads the rider; a rider reads this page first.
        await rider.Phone.Settle(TimeSpan.FromSeconds(1));
        await rider.Phone.Tap("Delete my account");
        await rider.See("This action cannot be undone.");
        await rider.Phone.Answer("Yes, Delete Account");
    }

    /// <summary>What the gateway stand-in (in this process) writes to the console while the action runs.</summary>
    private static async Task<string> GatewayConsole(Func<Task> action)
    {
        // Console.Out is swapped for a Tee writing to the old writer and a buffer; the finally
        // block puts the old writer back even if action throws, so later output does not land in
        // this buffer.
        var previous = Console.Out;
        var seen = new StringWriter();
        Console.SetOut(new Tee(previous, seen));
        try
        {
            await action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        // The same lock as Tee.Write guards the read, in case a write on another thread is still
        // running.
        lock (seen)
            return seen.ToString();
    }

    /// <summary>
    /// Passes each character on and copies it into the buffer under a lock on the buffer; only
    /// Write(char) is overridden, and TextWriter's other Write overloads end up calling it.
    /// </summary>
    private sealed class Tee(TextWriter inner, StringWriter copy) : TextWriter
    {
        public override System.Text.Encoding Encoding => inner.Encoding;

        public override void Write(char value)
        {
            inner.Write(value);
            lock (copy)
                copy.Write(value);
        }
    }
}
