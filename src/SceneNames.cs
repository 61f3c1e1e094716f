/// <summary>
/// Scene names for SceneManager.LoadScene; each must match a scene in the build.
/// </summary>
public class SceneNames
{
    public const string Menu = "Menu"; 
    public const string ClassicGame = "ClassicGame";
    public const string MultiGame = "MultiGame";
    public const string Statistic = "Statistic";
    public const string MultiSettings = "MultiSettings";
    public const string LoadScene = "LoadScene"; 
}
