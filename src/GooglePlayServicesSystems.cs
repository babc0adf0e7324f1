using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

/// <summary>
/// Cloud save through Play Games saved games: reads the saved game into PersistentData, or writes
/// the local data to it.
/// </summary>
public class GooglePlayServicesSystems : MonoBehaviour
{
    //Play time already counted in the last save
    public static TimeSpan timeOfLastSave;

    //True while the saved game is opened to be written rather than read
    public static bool isSaving;

    //The saved game last opened
    public static ISavedGameMetadata metadata;

    public static void OpenSavedGame(string filename)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
    }

    private static void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            Debug.Log("Saved game could not be opened: " + status);
            isSaving = false;
            return;
        }

        metadata = game;

        //When saving, the metadata is kept for the write that follows
        if (!isSaving)
        {
            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, OnSavedGameDataRead);
        }
    }

    private static void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            Debug.Log("Saved game could not be read: " + status);
            return;
        }

        PersistentData.instance.LoadFromCloud(data);

        //An empty cloud was just given the local data, which is loaded now
        if (data.Length == 0)
        {
            PersistentData.instance.LoadGameData(PersistentData.instance.difficulty);
        }
    }

    public static void SaveGame(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().WithUpdatedPlayedTime(totalPlaytime).Build();
        PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
    }

    private static void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        isSaving = false;
        Debug.Log("Saved game written: " + status);
    }
}
