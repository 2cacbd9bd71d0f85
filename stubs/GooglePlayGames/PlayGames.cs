// Stands in for the Google Play Games plugin's platform and saved games: saved games are files in a folder that the devices share,
// the one the setting CLOUD_SAVES (an environment variable) names, else "cloud" beside the data folder.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        private static PlayGamesPlatform instance;

        private readonly PlayGamesClientConfiguration configuration;

        private readonly ISavedGameClient savedGameClient = new FileSavedGameClient();

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        /// <summary>
        /// This returns Instance without setting Social.Active, which the plugin's Activate also
        /// sets.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public ISavedGameClient SavedGame
        {
            get
            {
                if (!configuration.EnableSavedGames)
                    throw new InvalidOperationException("Saved games are not enabled in the client configuration");
                return savedGameClient;
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadNetworkOnly = 1 }

    public struct PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            private bool enableSavedGames;

            public Builder EnableSavedGames()
            {
                enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { EnableSavedGames = enableSavedGames };
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public enum ConflictResolutionStrategy { UseLongestPlaytime = 1 }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
        string Description { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            private SavedGameMetadataUpdate update;

            public Builder WithUpdatedDescription(string description)
            {
                update.UpdatedDescription = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                update.UpdatedPlayedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return update;
            }
        }
    }

    internal class FileSavedGameClient : ISavedGameClient
    {
        private class Metadata : ISavedGameMetadata
        {
            public bool IsOpen { get; set; }
            public string Filename { get; set; }
            public string Description { get; set; }
            public TimeSpan TotalTimePlayed { get; set; }
        }

        private static string Folder => Environment.GetEnvironmentVariable("CLOUD_SAVES") is string folder && folder != ""
            ? folder : Path.Combine(Path.GetDirectoryName(Application.persistentDataPath), "cloud");

        private static string PathOf(ISavedGameMetadata metadata)
        {
            return Path.Combine(Folder, "cloud-" + metadata.Filename);
        }

        /// <summary>
        /// The metadata opened here never carries a description or played time, even after
        /// CommitUpdate has set them, whereas the plugin's metadata holds what was last committed.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            // Only a null or empty name gives BadInputError here, whereas the plugin also rejects
            // names outside its allowed characters and length.
            if (string.IsNullOrEmpty(filename))
                Engine.Post(() => completedCallback(SavedGameRequestStatus.BadInputError, null));
            else if (source == DataSource.ReadNetworkOnly && !Engine.NetworkReachable)
                Engine.Post(() => completedCallback(SavedGameRequestStatus.TimeoutError, null));
            else
                Engine.Post(() => completedCallback(SavedGameRequestStatus.Success, new Metadata { IsOpen = true, Filename = filename }));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (metadata == null || !metadata.IsOpen)
            {
                Engine.Post(() => completedCallback(SavedGameRequestStatus.BadInputError, null));
                return;
            }
            string path = PathOf(metadata);
            byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            Engine.Post(() => completedCallback(SavedGameRequestStatus.Success, data));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (metadata == null || !metadata.IsOpen || updatedBinaryData == null)
            {
                Engine.Post(() => callback(SavedGameRequestStatus.BadInputError, null));
                return;
            }
            // File errors here throw out of CommitUpdate itself, whereas the plugin reports a
            // failed commit only through the callback's status.
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(PathOf(metadata), updatedBinaryData);
            var committed = new Metadata
            {
                Filename = metadata.Filename,
                Description = updateForMetadata.UpdatedDescription ?? metadata.Description,
                TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? metadata.TotalTimePlayed
            };
            Engine.Post(() => callback(SavedGameRequestStatus.Success, committed));
        }
    }
}
