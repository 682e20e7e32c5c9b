/*
 * Internal contracts: a platform factory that builds a token client, with a reset flag, and a
 * platform configuration; and a token client that supplies email, access token, an id token
 * delivered through a callback, and takes a rationale.
 */
using System;
using GooglePlayGames.BasicApi;
using Com.Google.Android.Gms.Common.Api;

namespace GooglePlayGames
{
   internal interface IClientImpl
   {
       TokenClient CreateTokenClient(bool reset);
       Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
   }

    internal interface TokenClient
   {
       string GetEmail();

       string GetAccessToken();

       void GetIdToken (string serverClientId, Action<string> idTokenCallback);

       void SetRationale (string rationale);
   }
}
