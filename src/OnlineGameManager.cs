using System.Collections;

/// <summary>
/// The track's link to the game's server: achievements as in the garage, and each run's result.
/// </summary>
public class OnlineGameManager : OnlineManager {

    /// <summary>
    /// Mode 1 is checkpoints on time with the checkpoint count as score, mode 2 drift on time
    /// with the drift score.
    /// </summary>
    public IEnumerator SendResult(int mode, int score, int money) {
        GameServer.SendResult(mode, score, money);
        yield break;
    }
}
