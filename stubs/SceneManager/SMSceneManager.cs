// Stand-in for the scene-manager kit: the level list of a configuration, and loads that run
// through a transition object kept across the load.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>A named configuration: its levels in play order.</summary>
public class SMSceneConfiguration
{
    public string name;
    public List<string> levels = new List<string>();
}

public static class SMSceneConfigurationLoader
{
    /// <summary>Reads the configuration shipped with the game under that name: one level a line.</summary>
    public static SMSceneConfiguration LoadActiveConfiguration(string name)
    {
        SMSceneConfiguration configuration = new SMSceneConfiguration { name = name };
        using (Stream stream = typeof(SMSceneConfiguration).Assembly.GetManifestResourceStream(name))
        using (StreamReader reader = new StreamReader(stream))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                if (line.Trim().Length > 0)
                    configuration.levels.Add(line.Trim());
        }
        return configuration;
    }
}

/// <summary>Progress through the levels of one configuration.</summary>
public class SMLevelProgress
{
    public readonly string configurationName;

    public SMLevelProgress(string configurationName)
    {
        this.configurationName = configurationName;
    }
}

public class SMSceneManager
{
    readonly SMSceneConfiguration configuration;

    /// <summary>An inactive object carrying a transition, cloned for each load; without one a plain transition is used.</summary>
    public GameObject TransitionPrefab;
    public SMLevelProgress LevelProgress;

    public SMSceneManager(SMSceneConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public string ConfigurationName { get { return configuration.name; } }

    public void LoadLevel(string levelId) { Transition(levelId); }

    public void LoadScreen(string screenId) { Transition(screenId); }

    public void LoadFirstLevel() { Transition(configuration.levels[0]); }

    /// <summary>Goes to the level after the loaded scene, whichever of its names loaded it; after the last there is none.</summary>
    public void LoadNextLevel()
    {
        int next = configuration.levels.FindIndex(level => Engine.TryFindScene(level, out int index) && index == Application.loadedLevel) + 1;
        if (next < configuration.levels.Count)
            Transition(configuration.levels[next]);
        else
            Debug.LogWarning("No level after " + Application.loadedLevelName);
    }

    void Transition(string screenId)
    {
        GameObject carrier;
        SMTransition transition;
        if (TransitionPrefab != null)
        {
            carrier = (GameObject)Object.Instantiate(TransitionPrefab);
            transition = carrier.GetComponent<SMTransition>();
        }
        else
        {
            carrier = new GameObject("Transition");
            carrier.SetActive(false);
            transition = carrier.AddComponent<SMPlainTransition>();
        }
        transition.screenId = screenId;
        Object.DontDestroyOnLoad(carrier);
        carrier.SetActive(true);
    }
}
