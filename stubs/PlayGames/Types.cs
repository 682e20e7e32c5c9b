// Stand-in for the Google Play Games plug-in: types that the plug-in pieces in src/ name. Nothing
// calls into them.
namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}
