using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The menu's mode buttons: each chooses the game type and loads the game.
/// </summary>
public class LoadScenes : MonoBehaviour
{
    /// <summary>
    /// "fix", "random" or "moving"; read by BallThrow and C_NetCollider.
    /// </summary>
    public static string Var_gameType = "";

    public void LoadGame(string gameType)
    {
        Var_gameType = gameType;
        SceneManager.LoadScene("Game");
    }
}
