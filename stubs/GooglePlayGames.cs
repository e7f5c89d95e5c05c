// Stand-in for the Play Games plugin's parts that src/ lacks. PlayGamesPlatform stands in for the
// sign-in and games service: it keeps achievements and event counts in memory and prints what it
// receives. The other types are empty: only the plugin fragments in src/ name them.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance
        {
            get { return instance ??= new PlayGamesPlatform(); }
        }

        public IEventsClient Events { get; } = new EventsClient();

        /// <summary>
        /// Makes this platform Social's active one.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Progress stays in this in-memory table, is printed, and always reports success; the
        /// plugin instead sends it to the Play Games service and passes the outcome to the
        /// callback.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Console.WriteLine("ReportProgress " + achievementID + " " + progress);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            foreach (KeyValuePair<string, double> achievement in achievements)
            {
                Console.WriteLine("Achievement " + achievement.Key + " " + achievement.Value);
            }
        }
    }

    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
        Success
    }

    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }

    public class PlayGamesClientConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
        string Id { get; }

        ulong CurrentCount { get; }
    }

    public class EventsClient : IEventsClient
    {
        private Dictionary<string, ulong> counts = new Dictionary<string, ulong>();

        /// <summary>
        /// Counts live only in memory for the process, and FetchEvent always answers Success with
        /// them, where the plugin goes through the service.
        /// </summary>
        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
            counts[eventId] = Count(eventId) + stepsToIncrement;
            Console.WriteLine("Event " + eventId + " " + counts[eventId]);
        }

        public void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback)
        {
            callback(ResponseStatus.Success, new Event(eventId, Count(eventId)));
        }

        public void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback)
        {
            callback(ResponseStatus.Success, counts.Select(c => (IEvent)new Event(c.Key, c.Value)).ToList());
        }

        private ulong Count(string eventId)
        {
            counts.TryGetValue(eventId, out ulong count);
            return count;
        }

        private class Event : IEvent
        {
            public Event(string id, ulong currentCount)
            {
                Id = id;
                CurrentCount = currentCount;
            }

            public string Id { get; }

            public ulong CurrentCount { get; }
        }
    }
}
