/*
 * Declares a delegate that reports progress for an id and answers success through a bool callback.
 */
using System;
using GooglePlayGames.BasicApi;
using Com.Google.Android.Gms.Common.Api;

namespace GooglePlayGames
{
    internal delegate void ReportProgress (string id, double progress, Action<bool> callback);
}
