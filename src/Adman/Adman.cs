/*
 * Declares shared types for the Adman namespace: the TagName and AdmanState enums, callback
 * delegates for state changes, errors, successful loads, playback progress and banner events, and
 * the IAdmanSource contract. A source is asked for data through Request and answers by raising
 * OnFail with a message or OnSuccess with an AdmanData value. None of these types holds any logic.
 */
using UnityEngine;

namespace Adman
{
    public enum TagName
    {
        CompanionAds,
        Duration,
        Impression,
        Creative,
        TrackingEvents,
        StaticResource,
        MediaFiles,
        Extensions
    }

    public enum AdmanState
    {
        Initial,
        FetchingInfo,
        FirstQuartile,
        Midpoint,
        SecondQuartile,
        ThirdQuartile,
        ReadyForPlayback,
        MissingAd,
        PlaybackAction,
        Playing,
        Rewind,
        Paused,
        Impression,
        PlaybackStarted,
        PlaybackResumed,
        PlaybackStopped,
        PlaybackCompleted,
        Error
    };
    
    public delegate void StateChangedDelegate(AdmanState state);
    public delegate void OnErrorDelegate(string msg);
    public delegate void OnSuccessDelegate(AdmanData data);
    public delegate void ChangeProgressDelegate(float position,float length);
    public delegate void BannerEmptyDelegate();
    public delegate void BannerStringDelegate(string val);

    public interface IAdmanSource
    {
        void Request(AdmanId id,UserId userId,string preview);

        event OnErrorDelegate OnFail;
        event OnSuccessDelegate OnSuccess;
    }
}
