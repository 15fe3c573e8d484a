/*
 * Checks the localizer three ways: a full boot whose copied AppConfig.xml has its language
 * rewritten, a direct Initialize on the shipped translation folder, and an Initialize on a
 * hand-written English file that holds an unknown key. The boot test edits the copied config
 * before Boot so that Boot reads the new language. The other two tests call Localizer.Instance
 * directly without booting.
 */
using System;
using System.IO;
using System.Linq;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Localization, the translation files and the language the start picks.</summary>
public class LocalizationTests
{
    /// <summary>
    /// The custom folder in the unknown-key test is also built with a trailing slash, and its file
    /// name is appended straight onto it.
    /// </summary>
    private static string Translations => Path.Combine(Game.StreamingAssets, "Localization", "Translations") + "/";

    [Theory]
    [InlineData("English", "Primary School", "Tutorial")]
    public void TheStartInALanguageLoadsItsEnvironmentsAndTextLocalizersShowItsText(string language, string school, string tutorial)
    {
        Game.NewEngine();
        var appConfig = Path.Combine(Game.CopyStreamingAssets(), "AppConfig.xml");
        // Replace changes nothing unless the copied config holds exactly
        // <Language>Turkish</Language>. In that case the file is written back unchanged and the
        // language assertion fails.
        File.WriteAllText(appConfig, File.ReadAllText(appConfig).Replace("<Language>Turkish</Language>", "<Language>" + language + "</Language>"));

        Game.Boot();

        Assert.Equal(language, Localizer.Instance.CurrentLanguage.ToString());
        // The school name comes from the chosen language's environment files, while the tutorial
        // environment is named "Tutorial" in this language.
        Assert.Equal(new[] { school, "Tutorial" }, KarmaUtils.CachedEnvironments.Select(e => e.School.Name));
        var title = new GameObject("Title");
        var text = title.AddComponent<Text>();
        title.AddComponent<TextLocalizer>().StringIdName = "MainMenu_Tutorial";
        // The text is checked only after a frame has run, which gives the TextLocalizer's update a
        // chance to set it.
        StandIn.Player.Frame();
        Assert.Equal(tutorial, text.text);
    }

    [Theory]
    [InlineData(LanguageType.Turkish, LanguageType.Turkish, "Rapor kaydedildi: r1")]
    [InlineData(LanguageType.German, LanguageType.English, "Report saved to r1")]
    public void GetStringReadsTheLanguageFileFallingBackToEnglishAndToTheSplitId(LanguageType requested, LanguageType loaded, string saved)
    {
        // A requested language can load as another: in the German row, CurrentLanguage ends up
        // English.
        Localizer.Instance.Initialize(Translations, requested);

        Assert.Equal(loaded, Localizer.Instance.CurrentLanguage);
        Assert.Equal(saved, Localizer.Instance.GetString(StringId.SaveReport_Succ, "r1"));
        // GoodMorning comes back as "Good Morning" in both rows, which is the id split at its
        // capitals.
        Assert.Equal("Good Morning", Localizer.Instance.GetString(StringId.GoodMorning));
    }

    [Fact]
    public void AnUnknownKeyStopsTheLoadWithAnArgumentExceptionNamingIt()
    {
        var folder = Path.Combine(Game.Persistent, "Translations") + "/";
        Directory.CreateDirectory(folder);
        File.WriteAllText(folder + "English.xml",
            "<Translations><Word Key=\"Ok\" Translation=\"Fine\"/><Word Key=\"NoSuchKey\" Translation=\"x\"/><Word Key=\"Yes\" Translation=\"Sure\"/></Translations>");

        // Ok comes before the unknown key and Yes after it, so Ok is loaded as "Fine" while Yes
        // falls back to its id, "Yes".
        var error = Assert.Throws<ArgumentException>(() => Localizer.Instance.Initialize(folder, LanguageType.English));

        Assert.Contains("NoSuchKey", error.Message);
        Assert.Equal("Fine", Localizer.Instance.GetString(StringId.Ok));
        Assert.Equal("Yes", Localizer.Instance.GetString(StringId.Yes));
    }
}
