/// <summary>
/// Resource startup states numbered 0 to 13: initialisation, version check, downloads, cleanup,
/// then the diff query, merge and import.
/// </summary>
public enum EResourceStates
{
    ApplicationInit = 0,
    ResourceInit = 1,
    ResourceManifest = 2,
    CheckAppVersion = 3,
    CreateDownloader = 4,
    DownloadWebFiles = 5,
    ClearUnusedFiles = 6,
    StartGame = 7,
    QueryDiffData = 8,
    DownloadDiffConfig = 9,
    DownloadDiffZip = 10,
    MergeFiles = 11,
    ImportFiles = 12,
    MergeDone = 13,
}
