// Stand-in for the app store's billing plug-in. No store is reached: each purchase is answered a
// frame later through the buyer's StopLoading, and the answer is unpaid. Only a test's own call
// can make the next answer paid.
using System.Collections;
using UnityEngine;

public static class AppStoreBinding
{
	static int paidAnswers;

	/// <summary>Makes the next purchase answer paid. For tests only.</summary>
	internal static void AnswerNextPaid() { paidAnswers++; }

	public static void purchaseProduct(string productId, PurchaseScript buyer)
	{
		Debug.Log("App store: purchase of " + productId);
		buyer.StartCoroutine(Answer(productId, buyer));
	}

	static IEnumerator Answer(string productId, PurchaseScript buyer)
	{
		yield return null;
		bool paid = paidAnswers > 0;
		if (paid) paidAnswers--;
		buyer.StopLoading(paid ? "Purchase of " + productId + " completed." : "The purchase did not go through.\nNo payment was taken.", paid);
	}
}
