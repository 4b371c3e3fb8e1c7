/*
 * Tests of the menu scenes. Each test starts a fresh engine on a new preferences file seeded with
 * the given whole numbers, loads a level, then sends click, wait, key and load commands to the
 * host. It then checks labels, animator states, Time.timeScale, the audio listener, static
 * ChangeLevel fields and saved preferences. This state is shared by the whole process, so the
 * assembly-level setting runs the tests one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Currency_labels_mirror_the_saved_joltz_and_create_the_key_on_a_first_run()
    {
        Play.Level("circle");
        // Play.Level seeded no values here, so the key and its zero must come from loading the
        // level.
        Assert.True(PlayerPrefs.HasKey("myjoltz"));
        Assert.Equal(0, PlayerPrefs.GetInt("myjoltz"));

        // Changing the saved value after the load and waiting shows that all four labels are
        // refreshed from preferences while the scene runs, not only at start.
        PlayerPrefs.SetInt("myjoltz", 250);
        Play.Do("wait 0.02");
        foreach (string label in new[] { "staramount", "staramountStars", "staramountLevels", "staramountStore" })
        {
            Assert.Equal("250", Play.Text(label));
        }
    }

    [Fact]
    public void Level_panel_slides_in_freezes_time_and_each_level_button_records_its_level()
    {
        Play.Level("circle");
        // Both flags are set true first, so the later asserts prove that opening the level panel
        // clears them.
        Play.Get<ShowStats>("StatsButton").showStats = true;
        Play.Get<showInAppPurchase>("Store").showLevels = true;
        Play.Do("click LevelsButton", "wait 0.02");
        Assert.Equal("levelslidein", Play.Get<Animator>("LevelPanel").currentState);
        Assert.Equal("mainmenubuttonsup", Play.Get<Animator>("hideMenu").currentState);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Play.Get<ShowStats>("StatsButton").showStats);
        Assert.False(Play.Get<showInAppPurchase>("Store").showLevels);

        string[] buttons = { "startlevelcircle", "startlevelsquare", "startleveltriangle", "startleveldiamond", "startlevelhexagon", "startlevelline", "Startlevelcurve" };
        // The button names and Scenes.Levels must stay in the same order, since buttons[i] is
        // checked against Scenes.Levels[i]. Each pass reopens the panel, because a level button
        // slides it out and sets the time scale back to 1.
        for (int i = 0; i < buttons.Length; i++)
        {
            Play.Do("click LevelsButton", "wait 0.02", "click " + buttons[i], "wait 0.02");
            Assert.Equal(Scenes.Levels[i], PlayerPrefs.GetString("levelname"));
            Assert.Equal("levelslideout", Play.Get<Animator>("LevelPanel").currentState);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void Stats_panel_slides_in_and_back_home_and_shows_the_saved_totals()
    {
        // The summed totals are 20 + 5 = 25 over 3 + 1 = 4 games, so the average of 6.25 shows as
        // 6. The largest hit total is purplehittotal at 7, and the expected favourite colour is
        // checked against it.
        Play.Level("circle", ("CircleTotal", 20), ("CircleGamesPlayed", 3), ("SquareTotal", 5), ("SquareGamesPlayed", 1),
            ("highestscoreever", 9), ("totaljumps", 42), ("colourshit", 12), ("yellowhittotal", 2), ("purplehittotal", 7), ("greenhittotal", 3));
        Play.Do("click StatsButton", "wait 0.02");
        Assert.Equal("statsslidein", Play.Get<Animator>("StatsPanel").currentState);
        Assert.Equal(0f, Time.timeScale);
        Play.Do("click BackHome", "wait 0.02");
        Assert.Equal("statsslideout", Play.Get<Animator>("StatsPanel").currentState);
        Assert.Equal(1f, Time.timeScale);

        // These checks come after BackHome, so the stats labels must still hold the values after
        // the panel slides out.
        Assert.Equal("25", Play.Text("totalscoretext"));
        Assert.Equal("4", Play.Text("gamesplayed"));
        Assert.Equal("6", Play.Text("averagelap"));
        Assert.Equal("9", Play.Text("highescoreevertext"));
        Assert.Equal("42", Play.Text("jumptext"));
        Assert.Equal("12", Play.Text("colourshittext"));
        Assert.Equal(new Color(0.972f, 0.086f, 0.882f), Play.Get<Text>("favouritecolourtext").color);

        // Play.Level starts a new preferences file, so the curve level's stats reflect only
        // CurveTotal and CurveGamesPlayed.
        Play.Level("curve", ("CurveTotal", 5), ("CurveGamesPlayed", 2));
        Assert.Equal("5", Play.Text("totalscoretext"));
        Assert.Equal("2", Play.Text("gamesplayed"));
    }

    [Fact]
    public void Favourite_colour_ties_go_to_yellow_and_colour_stats_wait_for_a_first_hit()
    {
        // yellowhittotal and bluehittotal tie at 2, and the expected colour is the yellow one.
        Play.Level("circle", ("colourshit", 4), ("yellowhittotal", 2), ("bluehittotal", 2));
        Assert.Equal(new Color(0.972f, 0.913f, 0.086f), Play.Get<Text>("favouritecolourtext").color);

        // With no hits saved, colourshittext stays empty and the favourite colour stays white.
        Play.Level("circle");
        Assert.Equal("", Play.Text("colourshittext"));
        Assert.Equal(new Color(1f, 1f, 1f), Play.Get<Text>("favouritecolourtext").color);
    }

    [Theory]
    [InlineData("circleScoreManager", "Circle")]
    [InlineData("SquareScoreManager", "Square")]
    [InlineData("trianglescoremanager", "Triangle")]
    [InlineData("diamondscoremanager", "Diamond")]
    [InlineData("hexagonscoremanager", "Hexagon")]
    [InlineData("linescoremanager", "Line")]
    [InlineData("Curvescoremanager", "Curve")]
    public void Level_stats_show_best_total_and_average_after_the_first_game(string manager, string level)
    {
        // Every case loads the square scene, so all seven score managers must exist in it. For
        // example, 25 over 4 games is 6.25, shown as "Avg:6".
        Play.Level("square", (level + "Best", 9), (level + "Total", 25), (level + "GamesPlayed", 4));
        Assert.NotNull(Play.Object(manager));
        Assert.Equal("Best:9", Play.Text(level + "Best"));
        Assert.Equal("Total:25", Play.Text(level + "Total"));
        Assert.Equal("Avg:6", Play.Text(level + "Average"));
        Assert.True(Play.Get<Text>(level + "Average").enabled);

        // The other level has no saved games in this file, so its texts stay disabled. Curve is
        // picked when the level is Circle, so the other level is never the one under test.
        string other = level == "Circle" ? "Curve" : "Circle";
        Assert.False(Play.Get<Text>(other + "Best").enabled);
        Assert.False(Play.Get<Text>(other + "Average").enabled);
    }

    [Fact]
    public void Mute_toggles_the_listener_and_sprite_and_is_restored_at_the_next_start()
    {
        Play.Level("circle");
        Play.Do("click Mute");
        Assert.True(AudioListener.pause);
        Assert.Equal("muted", Play.Get<Image>("Mute").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("Muted"));

        // Clearing the pause before the reload proves that the mute is restored from the saved
        // Muted value at start.
        AudioListener.pause = false;
        Play.Do("load circle");
        Assert.True(AudioListener.pause);
        Assert.Equal("muted", Play.Get<Image>("Mute").sprite.name);

        Play.Do("click Mute");
        Assert.False(AudioListener.pause);
        Assert.Equal("unMuted", Play.Get<Image>("Mute").sprite.name);
        // Unmuting writes unMuted as 1 and sets Muted back to 0.
        Assert.Equal(1, PlayerPrefs.GetInt("unMuted"));
        Assert.Equal(0, PlayerPrefs.GetInt("Muted"));
    }

    [Fact]
    public void Level_buttons_record_id_and_cost_by_their_name_and_an_unknown_name_changes_nothing()
    {
        Play.Level("circle");
        Play.Do("click Hexagon");
        Assert.Equal("Hexagon", ChangeLevel.levelid);
        Assert.Equal(5000, ChangeLevel.cost);
        Assert.True(Play.Get<AudioSource>("Hexagon").isPlaying);

        // Renaming the button gives it a name with no known id or cost. The click must leave the
        // Hexagon values in place and leave IfClicked false.
        Play.Object("Curve").name = "Pentagon";
        Play.Do("click Pentagon");
        Assert.Equal("Hexagon", ChangeLevel.levelid);
        Assert.Equal(5000, ChangeLevel.cost);
        Assert.False(Play.Get<ChangeLevel>("Pentagon").IfClicked);
    }

    [Fact]
    public void Escape_toggles_the_side_menu_and_the_time_scale()
    {
        Play.Level("circle");
        Play.Do("key escape");
        Assert.Equal("LevelSelectSideIn", Play.Get<Animator>("SideMenu").currentState);
        Assert.Equal(0f, Time.timeScale);
        Play.Do("key escape");
        Assert.Equal("LevelSelectSideOut", Play.Get<Animator>("SideMenu").currentState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Ads_load_when_the_config_arrives_and_the_banner_shows_at_the_top()
    {
        Play.Prefs();
        // Output captures console writes made during the load, which is where the banner message
        // appears.
        string output = Play.Output(() => Host.Load("circle"));
        Assert.Contains("banner shown at the TOP", output);
        Assert.True(Tapdaq.AdManager.IsVideoReady("video"));
        Assert.True(Tapdaq.AdManager.IsRewardedVideoReady("reward"));
    }

    [Fact]
    public void Bought_remove_ads_loads_only_the_rewarded_video()
    {
        Play.Prefs();
        // The scene is loaded directly, so boughtRemoveAds can be set before the single engine
        // step by Host.Frame.
        UnityEngine.SceneManagement.SceneManager.LoadScene("circle");
        Play.Get<InitialiseBanner>("Ads").boughtRemoveAds = 1;
        string output = Play.Output(() => Engine.Step(Host.Frame));
        Assert.DoesNotContain("banner", output);
        Assert.False(Tapdaq.AdManager.IsVideoReady("video"));
        Assert.True(Tapdaq.AdManager.IsRewardedVideoReady("reward"));
    }
}
