using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AppodealAds.Unity.Common;

/// <summary>
/// Signs the player up to the game's VK group, and pays the reward of the advert video that
/// Menu.showAdvert plays with this component as the listener.
/// </summary>
public class podpis : MonoBehaviour, IRewardedVideoAdListener
{
	public string url;

	public void Login()
	{
		Application.OpenURL(url);
		ObscuredPrefs.SetBool("podpiska", true);
	}

	public void onRewardedVideoLoaded()
	{
		print("Video loaded");
	}

	public void onRewardedVideoFailedToLoad() { }

	public void onRewardedVideoShown() { }

	public void onRewardedVideoClosed()
	{
		print("Video closed");
	}

	/// <summary>
	/// Pays the reward and starts the hour that AdTimer counts before the next advert; AdTimer
	/// switched itself off when the last hour was over, so it is shown again here.
	/// </summary>
	public void onRewardedVideoFinished(int amount, string name)
	{
		ObscuredPrefs.SetInt("rcount", ObscuredPrefs.GetInt("rcount") + amount);
		ObscuredPrefs.SetLong("adBinary", DateTime.Now.ToBinary());
		GetComponent<Menu>().adTimer.SetActive(true);
	}

	public void onRewardedVideoClicked()
	{
		print("Video clicked");
	}
}
