/*
 * Declares the payment contract: reading payments by id or by invoice, summing an invoice's
 * payments, recording payments and in-store credit charges, searching, and reading or updating
 * payment methods. Writes carry an op string, and the money-moving calls also carry a venderId.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dto;

namespace Service
{
    public interface IPaymentService
    {
        PaymentDto findById(string id);
        List<PaymentDto> findByInvoiceId(string id);
        Decimal getInvoicePaymentSum(string invoiceId);
        string makePayment(string clientId, string invoiceId, Decimal amount, string transactionType, DateTime transactionDate, string note, string op, string venderId);
        InStoreTransactionDto chargeInStoreCredit(string clientId, Decimal amount, string transactionType, DateTime transactionDate, string note, string op, string venderId);
        /// <summary>
        /// Takes the same kinds of values as makePayment, but in a different order, with an
        /// accountId where makePayment has a clientId and the invoice id first.
        /// </summary>
        string PayInvoice(string invoiceId, string accountId, decimal amount, string paymentType, DateTime paymentDate, string paymentNote, string op, string venderId);

        /// <summary>
        /// Both dates are nullable, so a caller may leave either bound unset.
        /// </summary>
        IList<PaymentItem> search(DateTime? startDate, DateTime? endDate,
             string customerName, string customerId, string op, string venderId);

        void updatePayment(PaymentDto paymentDto, string op);

        IList<PaymentMethodDto> getAllPaymentMethods();

        void updatePaymentMethods(IList<PaymentMethodDto> data, string op);
    }
}
