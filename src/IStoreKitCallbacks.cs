/// <summary>
/// Receives store results: the product list, purchase success, failure and cancellation, restore
/// outcomes, receipt validation results and an order result, each passed as one string.
/// </summary>
public interface IStoreKitCallbacks
{
    void productsReceived(string productString);

    void productPurchased(string returnValue);

    void productPurchaseFailed(string error);

    void productPurchaseCancelled(string error);

    void productsRequestDidFail(string error);

    void restoreCompletedTransactionsFailed(string error);

    void restoreCompletedTransactionsFinished(string empty);

    void validateReceiptRawResponse(string response);

    void validateReceiptFinished(string statusCode);

    void validateReceiptFailed(string error);

    void OrderCallback(string result);
}
