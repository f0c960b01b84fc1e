using UnityEngine;

[System.Serializable]
public class config : MonoBehaviour
{
	public int		Store			= 0;		// 0-8: the store this build is for (5 has no Facebook, 7 is the phone store)
	public bool		isLite			= false;	// lite build: cup II and buying go through buy_link
	public bool		isTrial			= false;	// trial build: the phone store's licence decides
	public string	buy_link;
	public string	rate_link;
	public string	bundleVersion;

	// read the trial state from the store's licence
	public virtual void UpdateTrial()
	{
		isTrial = PhoneStore.Licence.IsTrial;
	}

	// ask the store for the purchase, then read the licence again
	public virtual void Buy_WP8()
	{
		PhoneStore.Licence.RequestPurchase();
		UpdateTrial();
	}
}
