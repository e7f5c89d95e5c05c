/*
 * Declares the events client, which fetches every event or one event by ID from the cache or the
 * network and reports a ResponseStatus to a callback. It also increments an event by a step count.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility {
        Hidden = 1,
        Revealed = 2
    }

    public interface IEventsClient {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, String eventId, Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(String eventId, uint stepsToIncrement);
    }
}
