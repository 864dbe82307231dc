// Stand-in for the Ultimate Mobile plug-in's billing and sharing (UM_InAppPurchaseManager,
// UM_InAppClient, UltimateMobileSettings, UM_ShareUtility). There is no store here: every purchase
// finishes unpaid. The product list is the plug-in's settings asset, filled by the host.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppClient
{
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	public virtual void Connect() { Debug.Log("Billing: connected to no store"); }

	/// <summary>With no store, a purchase never goes through.</summary>
	public virtual void Purchase(string productId)
	{
		Debug.Log("Billing: purchase " + productId + " requested");
		Finish(new UM_PurchaseResult { isSuccess = false, product = UltimateMobileSettings.Instance.InAppProducts.Find(p => p.id == productId) });
	}

	protected void Finish(UM_PurchaseResult result)
	{
		if (OnPurchaseFinished != null) OnPurchaseFinished(result);
	}
}

public static class UM_InAppPurchaseManager
{
	public static UM_InAppClient Client { get; set; } = new UM_InAppClient();
}

public class UltimateMobileSettings
{
	public static UltimateMobileSettings Instance { get; } = new UltimateMobileSettings();
	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
}

namespace UnionAssets.FLE
{
	public static class UM_ShareUtility
	{
		public static void ShareMedia(string caption, string message) { Debug.Log("Share: " + caption + " | " + message); }
	}
}
