/*
 * Calls PluginLoader.Chat(user, command, argument) directly. Each test takes a fresh random user,
 * so the bookmarks stored per user under c:\MSNService never mix between tests or runs.
 */
using System;
using System.IO;
using System.Linq;
using Plugins;
using Xunit;

public class PluginTests
{
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens.
    /// </summary>
    static string NewUser() => "user" + Guid.NewGuid().ToString("N") + "@example.com";

    [Fact]
    public void EchoAnswersItsInput()
    {
        Assert.Equal("hello there", PluginLoader.Chat(NewUser(), "echo", "hello there"));
    }

    [Fact]
    public void BookmarksAreSavedAndListedPerUser()
    {
        string user = NewUser(), other = NewUser();
        Assert.Equal("Go it.", PluginLoader.Chat(user, "bmk", "first"));
        Assert.Equal("Go it.", PluginLoader.Chat(user, "bmk", "second"));
        PluginLoader.Chat(other, "bmk", "not yours");
        var lines = PluginLoader.Chat(user, "bmklist", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        // Each bmklist line ends in " - " followed by the text; cutting after the last " - " and
        // sorting makes the check independent of order, and the other user's bookmark must not
        // appear.
        Assert.Equal(new[] { "first", "second" }, lines.Select(l => l.Substring(l.LastIndexOf(" - ") + 3)).OrderBy(x => x));
    }

    [Fact]
    public void UnknownCommandIsAnsweredPlainly()
    {
        Assert.Contains("nosuch", PluginLoader.Chat(NewUser(), "nosuch", "x"));
    }

    [Fact]
    public void UserIdLeavingTheStoreIsRefused()
    {
        // ".." would lead out of the store directory, so it is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => PluginLoader.Chat("..", "bmk", "x"));
    }

    [Fact]
    public void AFileThatIsNotABookmarkIsSkipped()
    {
        string user = NewUser();
        PluginLoader.Chat(user, "bmk", "kept");
        string store = Path.Combine(Path.GetFullPath("c:\\MSNService\\"), user, "BookmarkService");
        File.WriteAllText(Path.Combine(store, "broken.bmk"), "<NotABookmark/>");
        File.WriteAllText(Path.Combine(store, "garbage.bmk"), "not xml at all");
        // Both files that are not valid bookmarks are skipped, leaving one line, which ends in a
        // newline.
        Assert.EndsWith(" - kept\n", PluginLoader.Chat(user, "bmklist", ""));
    }
}
