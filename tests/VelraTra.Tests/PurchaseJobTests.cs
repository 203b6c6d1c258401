using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices.Sensors;
using VelraTra.ViewModels;
using Xunit;

namespace VelraTra.Tests;

/// <summary>
/// A new rider creates a profile and buys a pass, from the start of the app, against the gateway
/// stand-in.
/// </summary>
public class PurchaseJobTests
{
    /// <summary>
    /// Map tab "Get a pass" through every registration page to the card purchase: a wrong SMS code
    /// is refused, the promo code lowers the price, the pass is added at the gateway and the new
    /// rider is signed in.
    /// </summary>
    [Fact]
    public async Task New_rider_buys_a_day_pass_with_a_card_and_is_signed_in_with_it()
    {
        await using var rider = await RiderSession.Start();
        await WalkToReview(rider, wrongCodeFirst: true);

        await rider.Phone.Type("Enter promo code", "SPRING");
        await rider.Phone.Tap("Apply");
        await rider.See("$5.00");
        Assert.Contains("8.00", rider.Phone.Screen());

        await rider.Phone.Tap("Buy with credit card");
        await rider.See("Card Number");
        await rider.Phone.Type("Card Number", "4242424242424242");
        await rider.Phone.Type("MM/YY", "1230");
        await rider.Phone.Type("CVC", "123");
        await rider.Phone.Type("Billing Zip Code", "53703");
        Assert.Contains("4242 4242 4242 4242", rider.Phone.Screen());
        Assert.Contains("12/30", rider.Phone.Screen());
        await rider.Phone.Tap("Buy now");

        await rider.See("Account successfully created.");
        await rider.Phone.Answer("OK");
        await rider.See("| Profile");
        await rider.Phone.Tab("Profile");
        await rider.See("Pass information");
        var profile = rider.Phone.Screen();
        Assert.Contains("Mary Newrider", profile);
        Assert.Contains("Day Pass", profile);
        Assert.Contains("Expires", profile);
        Assert.Empty(rider.Phone.Errors);
    }

    /// <summary>
    /// The refusals at the end of the way: an unknown promo code shows its message, card details that fail the checks list each failure, a declined card
    /// shows the payment error, and Apple Pay
    /// (unpaid here) shows the payment error and leaves the rider on the review page.
    /// </summary>
    [Theory]
    [InlineData("promo", "This promo code is not valid for this pass.")]
    [InlineData("card", "The card number is not valid.")]
    [InlineData("declined", "Please check your payment information and try again.")]
    [InlineData("applepay", "Your payment could not be processed.")]
    public async Task Purchase_refusals_show_their_message_and_stay(string step, string message)
    {
        await using var rider = await RiderSession.Start();
        await WalkToReview(rider);

        switch (step)
        {
            case "promo":
                await rider.Phone.Type("Enter promo code", "BOGUS");
                await rider.Phone.Tap("Apply");
                break;
            case "card":
            case "declined":
                var declined = step == "declined";
                await rider.Phone.Tap("Buy with credit card");
                await rider.See("Card Number");
                await rider.Phone.Type("Card Number", declined ? "4000000000000002" : "4242");
                await rider.Phone.Type("MM/YY", declined ? "1230" : "0120");
                await rider.Phone.Type("CVC", declined ? "123" : "12");
                await rider.Phone.Type("Billing Zip Code", declined ? "53703" : "537");
                await rider.Phone.Tap("Buy now");
                break;
            case "applepay":
                await rider.Phone.Tap("Buy with Apple Pay");
                break;
        }

        await rider.See(message);
        if (step == "card")
            Assert.Contains("The card has expired.", rider.Phone.Screen());
        await rider.Phone.Answer("OK");
        Assert.DoesNotContain("Profile", rider.Phone.Screen());
        Assert.Contains(step is "card" or "declined" ? "Buy now" : "Buy with credit card", rider.Phone.Screen());
    }

    /// <summary>A program without in-app purchases (Denver, chosen by the location) sends "Get a pass" to the page that says so.</summary>
    [Fact]
    public async Task Get_a_pass_in_a_program_without_in_app_purchases_shows_where_to_buy_one()
    {
        await using var rider = await RiderSession.Start(settings => settings.Location = new Location(39.74, -104.99));
        await rider.See("Skip");
        await rider.Phone.Tap("Skip");
        await rider.See("Union Station");

        await rider.Phone.Tap("Get a pass");

        await rider.See("cannot be bought in the app");
        Assert.Contains("QuaraVel Denver", rider.Phone.Screen());
        Assert.DoesNotContain("Choose a pass", rider.Phone.Screen());
    }

    /// <summary>
    /// From a fresh phone to the review page for one day pass: walkthrough skipped, Map tab "Get a
    /// pass", the pass, a new profile, the phone number (typed with a dash), the code the gateway
    /// sent by SMS (optionally after a wrong one, which is refused) and the rider agreement.
    /// </summary>
    private static async Task WalkToReview(RiderSession rider, bool wrongCodeFirst = false)
    {
        await rider.See("Skip");
        await rider.Phone.Tap("Skip");
        await rider.See("Union South");
        await rider.Phone.Tap("Get a pass");
        await rider.See("Day Pass");
        await rider.Phone.Tap("Day Pass");
        await rider.See("Create account");
        await rider.Phone.Tap("Create account");

        await rider.See("Create your profile");
        await rider.Phone.Type("First name", "Mary");
        await rider.Phone.Type("Last name", "Newrider");
        await rider.Phone.Type("Email", "mary@example.com");
        await rider.Phone.Type("Password", "secret12");
        await rider.Phone.Tap("Next");

        await rider.See("Enter your phone number");
        await rider.Phone.Type("Phone number", "608-5550199");
        await rider.Phone.Tap("Send my code");
        await rider.See("We sent a code to (608) 555-0199");

        if (wrongCodeFirst)
        {
            await rider.Phone.Type("Verification code", "000000");
            await rider.Phone.Tap("Submit code");
            await rider.See("The verification code is not correct.");
            await rider.Phone.Answer("OK");
            Assert.Contains("Submit code", rider.Phone.Screen());
        }
        var code = rider.Phone.MauiApp.Services.GetRequiredService<IRegistrationManager>().SmsCode.Code;
        await rider.Phone.Type("Verification code", code);
        await rider.Phone.Tap("Submit code");

        await rider.See("QuaraVel Madison rider agreement");
        await rider.Phone.Tap("Agree");
        await rider.See("Buy with credit card");
    }
}
