// Stand-in for the Play Games plug-in's namespaces, which ScoreHelper imports; nothing in them is
// called.
namespace GooglePlayGames
{
    public class PlayGamesPlatform { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
}
