// Stand-in for the Play Games plugin: sign-in succeeds for one local player once the platform is
// active; saved games are kept by name, with their played time, in memory for the run or as files
// in the cloud folder the host names; reported scores and achievements are kept and printed by the
// leaderboard and achievement views.
// Not the plugin's code; written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesUserProfile
    {
        protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl) { }
    }

    public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
    {
        readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform) : base("Player", "local-player", "") { this.platform = platform; }

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // No account is asked for and nothing signs in: authentication succeeds only when this
            // platform has been made Social.Active, where the plugin signs the player in through
            // Play Games services.
            authenticated = Social.Active == platform;
            callback(authenticated);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled;

        internal static string cloudFolder;

        readonly PlayGamesLocalUser user;
        readonly SavedGameStore store;
        readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        PlayGamesPlatform()
        {
            user = new PlayGamesLocalUser(this);
            store = new SavedGameStore(user, cloudFolder);
        }

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        internal static void ResetInstance() { instance = null; DebugLogEnabled = false; cloudFolder = null; }

        /// <summary>
        /// The configuration is ignored and the call only makes sure the shared instance exists,
        /// where the plugin applies it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.ToString(); }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ISavedGameClient SavedGame { get { return store; } }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // A score is only added to this list and nothing reaches a leaderboard service; the
            // same board can collect many entries.
            if (user.authenticated) scores.Add(new KeyValuePair<string, long>(board, score));
            callback(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated) achievements[achievementID] = progress;
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            // Writes the kept scores to the log, where the plugin opens its leaderboard screen.
            Debug.Log("Leaderboards:" + string.Concat(scores.Select(s => " " + s.Key + "=" + s.Value)));
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements:" + string.Concat(achievements.Select(a => " " + a.Key + "=" + a.Value)));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool RequireGooglePlus { get; private set; }

        public class Builder
        {
            bool googlePlus;

            public Builder RequireGooglePlus()
            {
                googlePlus = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { RequireGooglePlus = googlePlus }; }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success, AuthenticationError, BadInputError }

    public enum DataSource { ReadCacheOrNetwork }

    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        bool IsOpen { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            TimeSpan? playedTime;

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { UpdatedPlayedTime = playedTime }; }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    internal sealed class SavedGameMetadata : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public bool IsOpen { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
    }

    internal sealed class SavedGameStore : ISavedGameClient
    {
        readonly ILocalUser user;
        readonly string folder;
        readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();
        readonly Dictionary<string, TimeSpan> played = new Dictionary<string, TimeSpan>();

        internal SavedGameStore(ILocalUser user, string folder)
        {
            this.user = user;
            this.folder = folder;
        }

        // A saved game's data file and played-time file in the cloud folder, or null without one.
        string Stored(string filename, string ending) { return folder == null ? null : Path.Combine(folder, filename + ending); }

        /// <summary>
        /// The data source and conflict strategy are ignored: there is one local copy per name, so
        /// there is nothing to resolve and nothing is fetched from the network.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (!data.ContainsKey(filename))
            {
                bool stored = File.Exists(Stored(filename, ".bin"));
                data[filename] = stored ? File.ReadAllBytes(Stored(filename, ".bin")) : new byte[0];
                played[filename] = stored ? TimeSpan.Parse(File.ReadAllText(Stored(filename, ".played"))) : TimeSpan.Zero;
            }
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = filename, IsOpen = true, TotalTimePlayed = played[filename] });
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (metadata == null || !metadata.IsOpen || !data.ContainsKey(metadata.Filename))
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            completedCallback(SavedGameRequestStatus.Success, (byte[])data[metadata.Filename].Clone());
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (metadata == null || !metadata.IsOpen || updatedBinaryData == null)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            data[metadata.Filename] = (byte[])updatedBinaryData.Clone();
            if (updateForMetadata.UpdatedPlayedTime.HasValue) played[metadata.Filename] = updateForMetadata.UpdatedPlayedTime.Value;
            // Saves go to files in the host's folder, or stay in memory without one, instead of
            // the player's cloud storage.
            if (folder != null)
            {
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(Stored(metadata.Filename, ".bin"), data[metadata.Filename]);
                File.WriteAllText(Stored(metadata.Filename, ".played"), played[metadata.Filename].ToString());
            }
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = metadata.Filename, IsOpen = false, TotalTimePlayed = played[metadata.Filename] });
        }
    }
}
