/*
 * Counts down 59.99 minutes from a timestamp stored under "adBinary" while the advert is hidden.
 * When time runs out, it clears the label, shows advert and deactivates itself, which stops
 * Update.
 */
using System;
using UnityEngine;

public class AdTimer : MonoBehaviour {

	public GameObject VK;
	public GameObject advert;
	private long binDate;

	void Update () {
		if(VK.activeSelf == false)
		{
			binDate = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("adBinary", 0);
			// An unset key reads as 0, a date long past, so the advert shows at once.
			DateTime oldDate = DateTime.FromBinary(binDate).AddMinutes(59.99);
			if(oldDate > DateTime.Now)
			{
				TimeSpan ts = oldDate.Subtract(DateTime.Now);
				advert.SetActive(false);
				gameObject.GetComponent<UILabel>().text = (Localization.Get("AdTimer") + ts.Minutes + ":" + ts.Seconds);
			}
			else
			{
				gameObject.GetComponent<UILabel>().text = string.Empty;
				gameObject.SetActive(false);
				advert.SetActive(true);
			}
		}
		else
		{
			gameObject.GetComponent<UILabel>().text = string.Empty;
		}
	}
}
