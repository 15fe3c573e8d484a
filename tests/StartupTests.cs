/*
 * Boots fresh engines on the shipped data and checks what the start leaves behind: the cached
 * environments and their icons, the user and progress saves on disk, and the fact that an
 * unparseable environment file is left out. Each test takes its own persistent folder from
 * Game.NewEngine before calling Boot.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The start, Loader from the boot scene to the menu, on the shipped data.</summary>
public class StartupTests
{
    [Fact]
    public void StartReachesTheMenuWithEnvironmentsUserAndProgressLoaded()
    {
        var persistent = Game.NewEngine();

        Game.Boot();

        // Loader starts the game in Turkish.
        Assert.Equal(new[] { "İlkokul", "Tutorial" }, KarmaUtils.CachedEnvironments.Select(e => e.School.Name));
        Assert.Equal("İlkokul", InterLevelData.ScenarioEnvironment.School.Name);
        // The icon dictionary is keyed by the very environment objects that were cached, in the
        // same order.
        Assert.Equal(KarmaUtils.CachedEnvironments, KarmaUtils.CachedEnvironmentIcons.Keys);
        Assert.NotNull(InterLevelData.AppConfig.UserInfo.Id);
        Assert.NotNull(InterLevelData.AppConfig.LevelInfos);
        Assert.True(File.Exists(Path.Combine(persistent, "Save", "UserData.json")));
        Assert.True(File.Exists(Path.Combine(persistent, "Save", "UserProgress.json")));
    }

    [Fact]
    public void ASecondStartReadsTheUserAndProgressTheFirstOneWrote()
    {
        var persistent = Game.NewEngine();
        // File.WriteAllText does not create folders, so the Save folder must already exist once
        // NewEngine returns.
        File.WriteAllText(Path.Combine(persistent, "Save", "UserData.json"), "{\"Id\":\"u-7\",\"Name\":\"Ada\",\"EmailConfirmed\":true,\"TrialDaysLeft\":3}");
        File.WriteAllText(Path.Combine(persistent, "Save", "UserProgress.json"), "{\"Infos\":[{\"Level\":1,\"Score\":72.5}]}");

        Game.Boot();

        Assert.Equal("Ada", InterLevelData.AppConfig.UserInfo.Name);
        // The float score 72.5 has to survive the JSON round trip exactly for this equality to
        // hold.
        Assert.Equal(72.5f, InterLevelData.AppConfig.LevelInfos.Infos.Single().Score);
    }

    [Fact]
    public void AnEnvironmentFileThatDoesNotParseIsSkipped()
    {
        Game.NewEngine();
        var streaming = Game.CopyStreamingAssets();
        File.WriteAllText(Path.Combine(streaming, "Environments", "Turkish", "Broken.xml"), "<ScenarioEnvironment><School>");

        Game.Boot();

        // The two are the Turkish primary school and Tutorial, as in the first test; the broken
        // file adds none.
        Assert.Equal(2, KarmaUtils.CachedEnvironments.Count);
    }
}
