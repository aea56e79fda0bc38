/*
 * Holds the data behind a credit-card purchase form. The constructor reads the product price from
 * a cloud client and creates the choice and text-edit controls. ExecutePurchase starts a
 * background thread that checks for an external IP address, shows the purchase outcome page, calls
 * the payment service, and then either generates and activates a license key or shows the error
 * returned by the service. Every UI-visible change made from that thread is queued to the
 * application thread with DeferredInvoke. A finally block always clears the busy flag and the
 * processing indicator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Microsoft.MediaCenter.UI;
using mireTec.Services.Cloud;
using mireTec.Shared;

namespace tubeCore.Code
{
    public class CreditCardPurchasePage : ModelItem
    {
        private bool _processingCreditCard;
        private string _purchaseMessage;
        private bool _purchaseSuccessful;

        public CreditCardPurchasePage(IModelItemOwner owner)
            : base(owner)
        {
            CardInformation = new CreditCardInformation();
            FormErrors = new CreditCardFormErrors();
            // Re-raises every change of CardInformation as a change notification on this page,
            // with the name prefixed by "CardInformation.".
            CardInformation.PropertyChanged += ((sender, args) => NotifyPropertyChanged("CardInformation." + args));

            using (var client = GeneralClient.NewClient())
            {
                try
                {
                    var products = client.GetProductList(Application.ProductName);
                    // First() throws on an empty product list. That exception, and any client
                    // failure, is logged and leaves PurchaseAmount null. The price is formatted
                    // with the invariant culture, so 9.99 appears as "9.99" whatever the machine
                    // locale.
                    PurchaseAmount = products.First().Price.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    Logger.TraceErr(ex);
                }
            }

            CardExpMonthChoice = new Choice { Options = CreditCardExpiration.ExpMonths, Owner = this };
            CardExpYearChoice = new Choice { Options = CreditCardExpiration.ExpYears, Owner = this };
            CardCreditCardTypeChoice = new Choice { Options = (IList)CreditCardTypeList.CreateStringList(), Owner = this, };
            CardCVV2Edit = new EditableText(this);
            CardEmailEdit = new EditableText(this);
            CardNumberEdit = new EditableText(this);
            CardZipCodeEdit = new EditableText(this);
            CardFirstNameEdit = new EditableText(this);
            CardLastNameEdit = new EditableText(this);
        }

        public EditableText CardCVV2Edit { get; set; }

        public Choice CardCreditCardTypeChoice { get; set; }

        public EditableText CardEmailEdit { get; set; }

        public Choice CardExpMonthChoice { get; set; }

        public Choice CardExpYearChoice { get; set; }

        public EditableText CardFirstNameEdit { get; set; }

        public CreditCardInformation CardInformation { get; set; }

        public EditableText CardLastNameEdit { get; set; }

        public EditableText CardNumberEdit { get; set; }

        public EditableText CardZipCodeEdit { get; set; }

        public CreditCardFormErrors FormErrors { get; set; }

        public bool ProcessingCreditCard
        {
            get
            {
                return _processingCreditCard;
            }

            set
            {
                if (_processingCreditCard != value)
                {
                    _processingCreditCard = value;
                    NotifyPropertyChanged("ProcessingCreditCard");
                }
            }
        }

        public string PurchaseAmount { get; private set; }

        public string PurchaseMessage
        {
            get
            {
                return _purchaseMessage;
            }

            set
            {
                if (_purchaseMessage != value)
                {
                    _purchaseMessage = value;
                    NotifyPropertyChanged("PurchaseMessage");
                }
            }
        }

        public bool PurchaseSuccessful
        {
            get
            {
                return _purchaseSuccessful;
            }

            set
            {
                if (_purchaseSuccessful != value)
                {
                    _purchaseSuccessful = value;
                    OnPropertyChanged("PurchaseSuccessful");
                }
            }
        }

        public void ExecutePurchase()
        {
            Logger.TraceInfo("ExecutePurchase");
            // The payment runs on a background thread so the UI thread stays responsive, and
            // IsBackground lets the process exit while a payment is still pending.
            var creditCardProcessingThread = new Thread(CreditCardProcessingThreadHandler) { IsBackground = true };
            creditCardProcessingThread.Start();
            Logger.TraceInfo("ExecutePurchase");
        }

        /// <summary>
        /// Safe to call from any thread. Off the application thread, it re-queues itself through
        /// DeferredInvoke with a one-tick delay, and on the second call IsApplicationThread is
        /// true, so FirePropertyChanged runs on the UI thread.
        /// </summary>
        protected void NotifyPropertyChanged(object val)
        {
            var prop = (String)val;

            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                FirePropertyChanged(prop);
            }
            else
            {
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, prop, new System.TimeSpan(1));
            }
        }

        private void CreditCardProcessingThreadHandler()
        {
            Logger.TraceInfo("CreditCardProcessingThreadHandler");

            // The first queued update sets ProcessingCreditCard to true and PurchaseSuccessful to
            // false with an empty message, before any network work starts.
            UpdateProcessingIndicators(string.Empty, true, false);
            FormErrors.Wipe();
            var paymentResult = false;

            try
            {
                // This stays the shown error unless the service reply carries one or the IP lookup
                // fails.
                var error = Resources.Purchase_Error_Unknown;
                IPAddress ip;
                // An external address that cannot be parsed as an IP address is treated as no
                // network, and the unsuccessful outcome page is shown without contacting the
                // payment service.
                if (!IPAddress.TryParse(MyIPAddress.GetExternalIPAddress(), out ip))
                {
                    error = Resources.Error_NoNetwork;
                    UpdateProcessingIndicators(string.Empty, true, false);
                    ExecuteActionOnUIThread(() => Application.Current.GoToPurchaseOutcomePage(string.Format(Resources.Purchase_Unsuccessful, error)));
                }
                else
                {
                    var message = Resources.Purchase_Trying_CreditCard;
                    var outcomeData = new Dictionary<string, object>();
                    // The parsed address is stored in its normalized form on the card data sent to
                    // DoPayment.
                    CardInformation.IPAddress = ip.ToString();
                    outcomeData["Application"] = this;
                    outcomeData["Message"] = message;
                    outcomeData["ShowOKButton"] = false;
                    // The outcome page is bound to this page's PurchaseMessage, so the later
                    // indicator updates change the text shown while the payment runs.
                    outcomeData["BindToApplicationPurchaseMessage"] = true;
                    Application.Current.IsBusy = true;
                    UpdateProcessingIndicators(message);

                    ExecuteActionOnUIThread(() =>
                    {
                        Application.Current.GoToPurchaseOutcomePage(outcomeData);
                    });

                    using (var client = GeneralClient.NewClient())
                    {
                        // DoPayment returns success and gives back, through message, the service's
                        // reply, which the failure branch parses.
                        paymentResult = client.DoPayment(CardInformation, out message);
                    }

                    if (paymentResult)
                    {
                        paymentResult = true;

                        UpdateProcessingIndicators(Resources.Purchase_Activating_License, true, true);
                        var name = CardInformation.FirstName + " " + CardInformation.LastName;
                        // The license key is derived from "FirstName LastName", and the same name
                        // is passed with the key to ActivateLicense on the UI thread.
                        var key = Application.GenerateLicenseKey(name);

                        ExecuteActionOnUIThread(() => Application.Current.ActivateLicense(name, key));

                        //security purposes: go ahead and remove cc info
                        CardInformation.Wipe();
                    }
                    else
                    {
                        // The reply is treated as comma-separated, and its fourth field, when
                        // present and non-empty, becomes the error shown. For example, "a,b,c,Card
                        // declined" shows "Card declined", while a reply with three or fewer
                        // fields keeps the default unknown-error text.
                        var errors = message.Split(new[] { ',' });
                        if ((errors.Length > 3) && (!string.IsNullOrEmpty(errors[3])))
                        {
                            error = errors[3];
                        }

                        ExecuteActionOnUIThread(() => Application.Current.GoToPurchaseOutcomePage(string.Format(Resources.Purchase_Unsuccessful, error)));
                    }
                }
            }
            finally
            {
                // Runs on success, failure or exception. The final queued update clears
                // ProcessingCreditCard and sets PurchaseSuccessful to the payment result.
                Application.Current.IsBusy = false;
                UpdateProcessingIndicators(string.Empty, false, paymentResult);
            }

            Logger.TraceInfo("CreditCardProcessingThreadHandler");
        }

        private static void ExecuteActionOnUIThread(Action action)
        {
            // Uses the delayed DeferredInvoke overload with a 1 ms delay. The callback ignores its
            // argument and runs the captured action on the application thread.
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(args => action.Invoke(), TimeSpan.FromMilliseconds(1));
        }

        /// <summary>
        /// Sets one flag on FormErrors per field and returns true if any of them is set.
        /// PurchaseAmount gets a flag but is not part of the returned result.
        /// </summary>
        private bool HasErrors()
        {
            FormErrors.FirstName = string.IsNullOrEmpty(CardInformation.FirstName);
            FormErrors.LastName = string.IsNullOrEmpty(CardInformation.LastName);
            FormErrors.ZipCode = string.IsNullOrEmpty(CardInformation.ZipCode);
            FormErrors.PurchaseAmount = string.IsNullOrEmpty(CardInformation.PurchaseAmount);

            FormErrors.CardNumber = !CreditCardUtility.IsValidNumber(CardInformation.CardNumber);

            var cardType = CreditCardUtility.GetCardTypeFromNumber(CardInformation.CardNumber);
            // A number whose card type is recognized also updates CardInformation.CardType, so the
            // type chosen on the form is replaced by the type detected from the number.
            if (cardType.HasValue)
            {
                CardInformation.CardType = cardType.Value.ToString();
            }

            FormErrors.CardType = cardType == null;

            // The length check comes first, and digits are checked only if it passes: "12a" passes
            // the length check but then fails the integer parse.
            FormErrors.CVV2 = CardInformation.CVV2.Length < 3 || CardInformation.CVV2.Length > 4;

            int expMonth;
            int expYear;

            FormErrors.ExpMonth = !int.TryParse(CardInformation.ExpMonth, out expMonth);
            FormErrors.ExpYear = !int.TryParse(CardInformation.ExpYear, out expYear);

            // Range checks run only when both values parse. In the current year, the expiry month
            // must not be earlier than the current month: with the current month at 5, month 4 is
            // flagged and month 5 passes. In other years, any month from 1 to 12 passes, and a
            // year earlier than the current one is flagged.
            if (!FormErrors.ExpMonth && !FormErrors.ExpYear)
            {
                var today = DateTime.Now;
                if (today.Year == expYear)
                {
                    FormErrors.ExpMonth = (expMonth < DateTime.Now.Month);
                }
                else
                {
                    FormErrors.ExpMonth = !(expMonth >= 1 && expMonth <= 12);
                }

                FormErrors.ExpYear = (expYear < DateTime.Now.Year);
            }

            if (!FormErrors.CVV2)
            {
                int result;
                FormErrors.CVV2 = !int.TryParse(CardInformation.CVV2, out result);
            }

            // Expiration combines both date flags into a single form error.
            FormErrors.Expiration = FormErrors.ExpMonth || FormErrors.ExpYear;

            //hard limits for the stored procedure
            if (!string.IsNullOrEmpty(CardInformation.ZipCode) && CardInformation.ZipCode.Length > 255)
            {
                CardInformation.ZipCode.Remove(255);
            }

            if (!string.IsNullOrEmpty(CardInformation.FirstName) && CardInformation.FirstName.Length > 255)
            {
                CardInformation.FirstName.Remove(255);
            }

            if (!string.IsNullOrEmpty(CardInformation.LastName) && CardInformation.LastName.Length > 255)
            {
                CardInformation.LastName.Remove(255);
            }

            return FormErrors.CardNumber ||
                FormErrors.CardType ||
                FormErrors.CVV2 ||
                FormErrors.Expiration ||
                FormErrors.ZipCode ||
                FormErrors.FirstName ||
                FormErrors.LastName;
        }

        /// <summary>
        /// Changes only the message and leaves the processing and success flags as they are.
        /// </summary>
        private void UpdateProcessingIndicators(string message)
        {
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(args => PurchaseMessage = message, TimeSpan.FromMilliseconds(1));
        }

        /// <summary>
        /// All three properties are set together in one deferred callback, so the UI sees them
        /// change at the same point.
        /// </summary>
        private void UpdateProcessingIndicators(string message, bool processing, bool successful)
        {
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(
                        args =>
                        {
                            ProcessingCreditCard = processing;
                            PurchaseSuccessful = successful;
                            PurchaseMessage = message;
                        },
                        TimeSpan.FromMilliseconds(1));
        }
    }
}
