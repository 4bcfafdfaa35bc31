/// <summary>
/// Singleton class for global game settings
/// </summary>
public class SMGameEnvironment
{
    /// <summary>
    /// Singleton instance
    /// </summary>
    static SMGameEnvironment instance;

    /// <summary>
    /// Scene manager - switches between game and menu scenes
    /// </summary>
    SMSceneManager sceneManager;



    /// <summary>
    /// Level progress is keyed by the configuration name, so the scene manager must be built first.
    /// </summary>
    public SMGameEnvironment()
    {
        sceneManager = new SMSceneManager(SMSceneConfigurationLoader.LoadActiveConfiguration("MyConfig"));

        sceneManager.LevelProgress = new SMLevelProgress(sceneManager.ConfigurationName);

    }

    /// <summary>
    /// Created lazily on first access; every later call returns the same instance.
    /// </summary>
    public static SMGameEnvironment Instance
    {
        get
        {
            if (instance == null)
                instance = new SMGameEnvironment();
            return instance;
        }
    }

    public SMSceneManager SceneManager
    {
        get { return sceneManager; }
    }
}
