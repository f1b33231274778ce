using System.Collections;
using UnityEngine;

/// <summary>
/// The player's account on the game's server: the achievement flags, achievement N at index N-1,
/// loaded when the object wakes.
/// </summary>
public class OnlineManager : MonoBehaviour
{
	public class User
	{
		public bool[] ach;
	}

	public User user = new User();

	void Awake()
	{
		user.ach = GameServer.LoadAchievements();
	}

	/// <summary>
	/// The flag is set in the first step, which StartCoroutine runs at once, so a caller that
	/// checks it again sees the achievement as sent.
	/// </summary>
	public IEnumerator SendAchievement(int id)
	{
		user.ach[id - 1] = true;
		GameServer.SendAchievement(id);
		yield break;
	}
}
