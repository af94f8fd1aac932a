using UnityEngine;

/// <summary>
/// State of one run: a component of the run scene, so a new run builds a new one. GameStarted is
/// true once its scene has started, GameOver from the crash on.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    /// <summary>
    /// Coins banked by the runs since the game was started.
    /// </summary>
    public static int totalMoneyInGame;

    public bool GameStarted { get; private set; }
    public bool GameOver { get; private set; }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GameStarted = true;
    }

    public void GameIsOver()
    {
        GameOver = true;
    }
}
