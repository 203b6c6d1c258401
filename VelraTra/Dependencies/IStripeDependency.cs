/*
 * Card validation and tokenization contract. Each Verify method and GetProvider take the same four
 * card fields, so callers can check one aspect at a time while passing the whole card.
 * GenerateToken alone is asynchronous, and it also takes a billing zip and a full name.
 */
using System.Threading.Tasks;

namespace VelraTra.Dependencies
{
    public interface IStripeDependency
    {
        bool VerifyCard(string cardNumber, int expiryMonth, int expiryYear, string cvc);

        bool VerifyCardNumber(string cardNumber, int expiryMonth, int expiryYear, string cvc);

        bool VerifyCvc(string cardNumber, int expiryMonth, int expiryYear, string cvc);

        bool VerifyExpiryMonth(string cardNumber, int expiryMonth, int expiryYear, string cvc);

        bool VerifyExpiryYear(string cardNumber, int expiryMonth, int expiryYear, string cvc);

        bool VerifyExpiration(string cardNumber, int expiryMonth, int expiryYear, string cvc);

        string GetProvider(string cardNumber, int expiryMonth, int expiryYear, string cvc);

        Task<string> GenerateToken(string cardNumber, int expiryMonth, int expiryYear, string cvc, string billingZip, string fullName);
    }

}
