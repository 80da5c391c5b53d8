// Stand-in for the in-app store: Purchase records the request and answers unpaid, so nothing is
// bought and "Adds" is never set here. See README.md.
using UnityEngine;

public class InappPurchases : MonoBehaviour {
	public void Purchase (string productId) { Engine.events.Add ("purchase " + productId + ": not paid"); }
}
