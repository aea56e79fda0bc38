/*
 * Serializable record of one transaction: a sent count, an identifier, a campaign send id and the
 * card details.
 */
using System;
using mireTec.Shared;
using mireTec.Shared.LicenseManagement;

namespace mireTec.Services.Dto
{
    [Serializable]
    public class TransactionDto
    {
        /// <summary>
        /// Stores the four arguments unchecked, so a null card or Guid.Empty is kept as given.
        /// </summary>
        public TransactionDto(long sentCount, Guid id, long campaignSendId,
                              CreditCardInformation creditCardInformation )
        {
            SentCount = sentCount;
            Id = id;
            CampaignSendId = campaignSendId;
            CreditCardInformation = creditCardInformation;
        }
        /// <summary>
        /// Leaves counts at zero, Id as Guid.Empty and the card null.
        /// </summary>
        public TransactionDto()
        {
            ;
        }

        public long SentCount { get; set; }
        public Guid Id { get; set; }
        public long CampaignSendId { get; set; }
        public CreditCardInformation CreditCardInformation { get; set; }
    }
}
