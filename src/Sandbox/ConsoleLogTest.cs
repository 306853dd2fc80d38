/*
 * On start, writes one test message for each console category at each of three severities,
 * covering Audio, Database, Events, GameStates, Graphics, SaveGame, Input, Gameplay and Default,
 * so the console output of every category and level can be checked by eye.
 */
using UnityEngine;

public class ConsoleLogTest : MonoBehaviour
{
    void Start()
    {
        // Normal messages come first, one per category, and each text names the category it is
        // sent under, with "none" standing for Default.
        Console.LogMessage("test message: audio", ConsoleCategory.Audio);
        Console.LogMessage("test message: database", ConsoleCategory.Database);
        Console.LogMessage("test message: events", ConsoleCategory.Events);
        Console.LogMessage("test message: gamestate", ConsoleCategory.GameStates);
        Console.LogMessage("test message: graphics", ConsoleCategory.Graphics);
        Console.LogMessage("test message: savegame", ConsoleCategory.SaveGame);
        Console.LogMessage("test message: input", ConsoleCategory.Input);
        Console.LogMessage("test message: gameplay", ConsoleCategory.Gameplay);
        Console.LogMessage("test message: none", ConsoleCategory.Default);

        // The same nine categories again, this time as warnings.
        Console.LogWarning("test message: audio", ConsoleCategory.Audio);
        Console.LogWarning("test message: database", ConsoleCategory.Database);
        Console.LogWarning("test message: events", ConsoleCategory.Events);
        Console.LogWarning("test message: gamestate", ConsoleCategory.GameStates);
        Console.LogWarning("test message: graphics", ConsoleCategory.Graphics);
        Console.LogWarning("test message: savegame", ConsoleCategory.SaveGame);
        Console.LogWarning("test message: input", ConsoleCategory.Input);
        Console.LogWarning("test message: gameplay", ConsoleCategory.Gameplay);
        Console.LogWarning("test message: none", ConsoleCategory.Default);

        // And once more as errors, giving 27 log calls in total.
        Console.LogError("test message: audio", ConsoleCategory.Audio);
        Console.LogError("test message: database", ConsoleCategory.Database);
        Console.LogError("test message: events", ConsoleCategory.Events);
        Console.LogError("test message: gamestate", ConsoleCategory.GameStates);
        Console.LogError("test message: graphics", ConsoleCategory.Graphics);
        Console.LogError("test message: savegame", ConsoleCategory.SaveGame);
        Console.LogError("test message: input", ConsoleCategory.Input);
        Console.LogError("test message: gameplay", ConsoleCategory.Gameplay);
        Console.LogError("test message: none", ConsoleCategory.Default);
    }
	
    /// <summary>
    /// Update does nothing; all of this component's work happens once in Start.
    /// </summary>
    void Update()
    {
	
    }
}
