/*
 * Holds one settable boolean per credit card form field, sixteen in all, and Wipe resets every one
 * of them to false.
 */
namespace tubeCore.Code
{
    public class CreditCardFormErrors
    {
        public bool PurchaseAmount { get; set; }
        public bool CardType { get; set; }
        public bool CardNumber { get; set; }
        public bool ExpMonth { get; set; }
        public bool ExpYear { get; set; }
        /// <summary>
        /// Expiration is a flag of its own, set apart from the ExpMonth and ExpYear flags for the
        /// two parts of the date.
        /// </summary>
        public bool Expiration { get; set; }
        public bool CVV2 { get; set; }
        public bool FirstName { get; set; }
        public bool LastName { get; set; }
        public bool Street1 { get; set; }
        public bool Street2 { get; set; }
        public bool ZipCode { get; set; }
        public bool City { get; set; }
        public bool State { get; set; }
        public bool IPAddress { get; set; }
        public bool Email { get; set; }

        /// <summary>
        /// Returns the object to the all-false state of a new instance so that it can be reused.
        /// Any property added to the class must also be reset here, or it keeps its old value.
        /// </summary>
        public void Wipe() 
        {
            PurchaseAmount = false;
            CardType = false;
            CardNumber = false;
            ExpMonth = false;
            ExpYear = false;
            Expiration = false;
            CVV2 = false;
            FirstName = false;
            LastName = false;
            Street1 = false;
            Street2 = false;
            ZipCode = false;
            City = false;
            State = false;
            IPAddress = false;
            Email = false;
        }
    }
}
