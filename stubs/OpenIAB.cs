/*
 * Stand-in for the OpenIAB billing plug-in, whose event manager is the component of prefab
 * OpenIABEventManager. No store is reached and it always answers unpaid: every buy fails and the
 * list of owned products is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public class Purchase
	{
		public string Sku;
	}

	public class Inventory
	{
		List<Purchase> purchases = new List<Purchase> ();

		public List<Purchase> GetAllPurchases ()
		{
			return purchases;
		}
	}

	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;

		internal static void answer_unpaid (string sku)
		{
			if (purchaseFailedEvent != null) {
				purchaseFailedEvent ("not paid: " + sku);
			}
		}

		internal static void answer_owned ()
		{
			if (queryInventorySucceededEvent != null) {
				queryInventorySucceededEvent (new Inventory ());
			}
		}
	}

	public static class OpenIAB
	{
		public static void purchaseProduct (string sku)
		{
			OpenIABEventManager.answer_unpaid (sku);
		}

		public static void queryInventory ()
		{
			OpenIABEventManager.answer_owned ();
		}
	}
}
