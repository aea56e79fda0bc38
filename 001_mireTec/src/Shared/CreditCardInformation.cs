/*
 * Holds one card payment as nineteen string properties, each raising PropertyChanged through
 * SetField only when its text changes, so bound form controls refresh. The default constructor
 * empties everything through Wipe; the long constructor sets the backing fields directly, raises
 * no events and leaves IPAddress empty. Wipe goes through the setters, so listeners attached by
 * then see one notification for each field that was not already empty.
 */
using System;
using System.ComponentModel;

namespace mireTec.Shared
{
    /// <summary>
    /// The card payment record that the purchase pages fill in and send to the cloud service:
    /// the amount, the card, the buyer's name, address and email, what is bought and the currency.
    /// IPAddress is stamped when the payment is sent. Serializable because it travels to the
    /// service; the PropertyChanged handlers do not travel.
    /// </summary>
    [Serializable]
    public class CreditCardInformation : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; the constructors write them directly, while the
        /// setters go through SetField to raise change notifications.
        /// </summary>
        private string _purchaseAmount;
        private string _cardType;
        private string _cardNumber;
        private string _expMonth;
        private string _expYear;
        private string _cvv2;
        private string _firstName;
        private string _lastName;
        private string _street1;
        private string _street2;
        private string _city;
        private string _state;
        private string _zipCode;
        private string _email;
        private string _description;
        private string _itemName;
        private string _quantity;
        private string _currencyCode;
        private string _ipAddress;

        /// <summary>
        /// Every field starts empty, so the form's length checks can read them.
        /// </summary>
        public CreditCardInformation()
        {
            // No handler can be subscribed yet inside the constructor, so Wipe here only sets the
            // fields and its events reach nobody.
            Wipe();
        }

        /// <summary>
        /// Takes every field but IPAddress; values are stored as given, null included, with no
        /// check and no PropertyChanged, since nobody can be listening yet.
        /// </summary>
        public CreditCardInformation(string purchaseAmount, string cardType, string cardNumber, string expMonth, string expYear, string cvv2,
                                     string firstName, string lastName, string street1, string street2, string city, string state,
                                     string zipCode, string email, string description, string itemName, string quantity, string currencyCode)
        {
            _purchaseAmount = purchaseAmount;
            _cardType = cardType;
            _cardNumber = cardNumber;
            _expMonth = expMonth;
            _expYear = expYear;
            _cvv2 = cvv2;
            _firstName = firstName;
            _lastName = lastName;
            _street1 = street1;
            _street2 = street2;
            _city = city;
            _state = state;
            _zipCode = zipCode;
            _email = email;
            _description = description;
            _itemName = itemName;
            _quantity = quantity;
            _currencyCode = currencyCode;
            // Empty rather than null, as Wipe leaves it, so IPAddress reads as a string before it
            // is stamped.
            _ipAddress = string.Empty;
        }

        /// <summary>
        /// The field: target puts NonSerialized on the delegate field that holds the event's
        /// subscribers, since the attribute applies only to fields; without it, serializing the
        /// record would try to serialize every subscribed object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public string PurchaseAmount
        {
            get { return _purchaseAmount; }
            // Each setter passes its own name as a literal; renaming a property means changing
            // that string too, or bindings will listen for the wrong name.
            set { SetField(ref _purchaseAmount, value, "PurchaseAmount"); }
        }

        public string CardType
        {
            get { return _cardType; }
            set { SetField(ref _cardType, value, "CardType"); }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set { SetField(ref _cardNumber, value, "CardNumber"); }
        }

        public string ExpMonth
        {
            get { return _expMonth; }
            set { SetField(ref _expMonth, value, "ExpMonth"); }
        }

        public string ExpYear
        {
            get { return _expYear; }
            set { SetField(ref _expYear, value, "ExpYear"); }
        }

        public string CVV2
        {
            get { return _cvv2; }
            set { SetField(ref _cvv2, value, "CVV2"); }
        }

        public string FirstName
        {
            get { return _firstName; }
            set { SetField(ref _firstName, value, "FirstName"); }
        }

        public string LastName
        {
            get { return _lastName; }
            set { SetField(ref _lastName, value, "LastName"); }
        }

        public string Street1
        {
            get { return _street1; }
            set { SetField(ref _street1, value, "Street1"); }
        }

        public string Street2
        {
            get { return _street2; }
            set { SetField(ref _street2, value, "Street2"); }
        }

        public string City
        {
            get { return _city; }
            set { SetField(ref _city, value, "City"); }
        }

        public string State
        {
            get { return _state; }
            set { SetField(ref _state, value, "State"); }
        }

        public string ZipCode
        {
            get { return _zipCode; }
            set { SetField(ref _zipCode, value, "ZipCode"); }
        }

        public string Email
        {
            get { return _email; }
            set { SetField(ref _email, value, "Email"); }
        }

        public string Description
        {
            get { return _description; }
            set { SetField(ref _description, value, "Description"); }
        }

        public string ItemName
        {
            get { return _itemName; }
            set { SetField(ref _itemName, value, "ItemName"); }
        }

        public string Quantity
        {
            get { return _quantity; }
            set { SetField(ref _quantity, value, "Quantity"); }
        }

        public string CurrencyCode
        {
            get { return _currencyCode; }
            set { SetField(ref _currencyCode, value, "CurrencyCode"); }
        }

        public string IPAddress
        {
            get { return _ipAddress; }
            set { SetField(ref _ipAddress, value, "IPAddress"); }
        }

        /// <summary>
        /// Empties every field, so no card data stays in memory after a payment.
        /// </summary>
        public void Wipe()
        {
            // Goes through the setters rather than the fields, so a bound form sees each cleared
            // value; a field that is already empty raises no event.
            PurchaseAmount = string.Empty;
            CardType = string.Empty;
            CardNumber = string.Empty;
            ExpMonth = string.Empty;
            ExpYear = string.Empty;
            CVV2 = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Street1 = string.Empty;
            Street2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            ZipCode = string.Empty;
            Email = string.Empty;
            Description = string.Empty;
            ItemName = string.Empty;
            Quantity = string.Empty;
            CurrencyCode = string.Empty;
            IPAddress = string.Empty;
        }

        /// <summary>
        /// Example: setting CardNumber from "" to "4" stores it and raises one event named
        /// CardNumber; setting "4" again raises none. String != compares text, so null and empty
        /// count as different.
        /// </summary>
        private void SetField(ref string field, string value, string propertyName)
        {
            if (field != value)
            {
                field = value;
                // Copying the delegate first means a handler removed on another thread between the
                // null check and the call cannot leave a null to invoke.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
