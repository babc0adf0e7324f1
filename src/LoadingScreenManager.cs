using UnityEngine.SceneManagement;

/// <summary>
/// Moves between scenes for the menus.
/// </summary>
public static class LoadingScreenManager
{
    public static void LoadScene(int levelNum)
    {
        SceneManager.LoadScene(levelNum);
    }
}
