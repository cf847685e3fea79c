/*
 * Collects the relative folder paths and names used for ILRuntime builds: the temporary and
 * compiled assembly folders, the game assembly and game data file names, and the folders for
 * generated bindings and adapters.
 */
using UnityEngine;

public class ILRDefine
{
    public const string StrAssemblyTemperDir = "Temp/Assembly";

    /// <summary>
    /// Unity writes compiled script assemblies to this folder in the project.
    /// </summary>
    public const string StrScriptAssembliesDir = "Library/ScriptAssemblies";

    public const string StrMyAssemblyDir = "Assets/GameRes/GameData";

    public const string StrGameAssemblyName = "Game";

    public const string StrMyGameDataFileName = "GameData";

    public const string StrMyGameDataDebugFileName = "GameDataDebug";

    public const string StrMyBindingFolderPath = "Assets/GameScript/Runtime/ILRuntime/ILRBinding";

    public const string StrMyAdapterFolderPath = "Assets/GameScript/Runtime/ILRuntime/Temper";
}
