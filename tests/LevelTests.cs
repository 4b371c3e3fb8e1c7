/*
 * Plays the game's levels through the Play helper and checks what each step leaves behind. A test
 * builds a level, optionally with stored values given as name-number pairs, then drives it with
 * Play.Start or scripted commands such as tap, wait, enter, click, stay and load. It then asserts
 * on scene objects, script fields read by name, UI texts, PlayerPrefs and the printed output.
 * PlayerPrefs reads after a run show that the pairs seed the saved game, so totals can be traced
 * from the seeded number through the run's laps, taps and gates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void Start_button_zooms_hides_the_menu_starts_the_intro_and_reads_the_level_name()
    {
        Play.Level("circle");
        PlayerPrefs.SetString("levelname", "square");
        Assert.False(Play.Get<Animator>("maincamera").enabled);
        // Only text printed during the click and the 0.02-second wait is checked, so the zoom
        // sound must come from the click or that first frame.
        string output = Play.Output(() => Play.Do("click startbutton", "wait 0.02"));
        Assert.Contains("sound: zoom", output);
        Assert.True(Play.Get<Animator>("maincamera").enabled);
        // After the click the main menu object is gone and the start button's script has its intro
        // flag set.
        Assert.Null(Play.Object("mainmenu"));
        Assert.True(Play.Get<startthelevel>("startbutton").gameintro);
        // The level name was stored after the level was built, so reading square shows the script
        // takes the name at click time.
        Assert.Equal("square", Play.Get<startthelevel>("startbutton").levelname);
    }

    [Fact]
    public void A_stored_retry_starts_the_intro_once_without_a_tap()
    {
        Play.Level("circle", ("retry", 1));
        // The stored retry of 1 starts the intro within 0.1 s with no click and is reset to 0, so
        // it starts the intro only once.
        Play.Do("wait 0.1");
        Assert.True(Play.Get<startthelevel>("startbutton").gameintro);
        Assert.Equal(0, PlayerPrefs.GetInt("retry"));
    }

    [Fact]
    public void Circle_run_orbits_swaps_lanes_changes_colour_and_counts_laps()
    {
        Play.Level("circle");
        Play.Start();
        Transform ball = Play.Object("r2b2").transform;
        // The ball starts on the outer lane, 6.2 units from the centre, checked to three decimals.
        Assert.Equal(6.2f, Vector3.Distance(ball.position, default(Vector3)), 3);
        Vector3 before = ball.position;
        Play.Do("wait 0.5");
        Assert.NotEqual(before, ball.position);

        Play.Do("tap");
        // The shake flag is set by the tap alone, before any frame has run.
        Assert.True(Play.Get<CompleteCameraController>("maincamera").shake);
        Play.Do("wait 0.02");
        // One frame later the ball sits 0.5 closer, at 5.7 on the inner lane, and a second tap
        // returns it to 6.2.
        Assert.Equal(5.7f, Vector3.Distance(ball.position, default(Vector3)), 3);
        Play.Do("tap", "wait 0.02");
        Assert.Equal(6.2f, Vector3.Distance(ball.position, default(Vector3)), 3);

        // A lap scores 1 and the score text reads 1. After each of two laps exactly one clone
        // exists in the scene.
        Play.Do("enter lap");
        Assert.Equal(1, Play.Player.score);
        Assert.Equal("1", Play.Text("ScoreText"));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)"));
        Play.Do("enter lap");
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)"));

        // After 4 s the timer animation runs and the ball wears one of four colour instances, the
        // very instance the inside line shares.
        Play.Do("wait 4");
        Assert.Equal("timer", Play.Get<Animator>("animtimer").currentState);
        string colour = Play.Get<SpriteRenderer>("r2b2").material.name;
        Assert.Contains(colour, new[] { "blue (Instance)", "green (Instance)", "purple (Instance)", "yellow (Instance)" });
        Assert.Same(Play.Get<SpriteRenderer>("r2b2").material, Play.Get<SpriteRenderer>("insideLine").sharedMaterial);
    }

    [Fact]
    public void Circle_gates_of_the_ball_colour_reverse_double_slow_and_shield()
    {
        Play.Level("circle");
        Play.Start();
        MonoBehaviour player = Play.Get<constantForceScript>("r2b2");
        // RotateSpeed is a private field read by name, and this first value is the baseline the
        // gates change.
        float speed = Play.Field<float>(player, "RotateSpeed");

        Play.Colour("yellow");
        // A yellow gate matching the ball's colour reverses the speed and turns the ball's
        // collider off. A red gate hit at once therefore does not end the run, and the collider is
        // back within 0.6 s.
        Play.Do("enter Finish yellow (Instance)");
        Assert.Equal(-speed, Play.Field<float>(player, "RotateSpeed"));
        Assert.False(Play.Get<CircleCollider2D>("r2b2").enabled);
        Play.Do("enter Finish red (Instance)");
        Assert.False(Play.Player.gameover);
        Play.Do("wait 0.6");
        Assert.True(Play.Get<CircleCollider2D>("r2b2").enabled);

        Play.Colour("blue");
        // A matching blue gate counts as a lap, adding 1 to score and laps, and its pop-up is gone
        // 0.6 s later.
        Play.Do("enter Finish blue (Instance)");
        Assert.Equal(1, Play.Player.score);
        Assert.Equal(1, Play.Player.laps);
        Assert.NotNull(Play.Object("LapPopUp"));
        Play.Do("wait 0.6");
        Assert.Null(Play.Object("LapPopUp"));

        Play.Colour("purple");
        Play.Do("enter Finish purple (Instance)");
        // The purple gate slows the already reversed speed, and the music pitch drops to 0.7. With
        // speed 3 the speed becomes (-3 - 0.01) / 1.5, about -2.007; after 1.1 s it reads about
        // -2.207 and the pitch is 1 again.
        Assert.Equal((-speed - 0.01f) / 1.5f, Play.Field<float>(player, "RotateSpeed"), 4);
        Assert.Equal(0.7f, Play.Get<AudioSource>("JoltzSoundTrack").pitch);
        Play.Do("wait 1.1");
        Assert.Equal((-speed - 0.01f) / 1.5f - 0.2f, Play.Field<float>(player, "RotateSpeed"), 4);
        Assert.Equal(1f, Play.Get<AudioSource>("JoltzSoundTrack").pitch);
    }

    [Fact]
    public void Green_gates_fill_up_to_three_shields_and_wrong_gates_spend_them_before_the_run_ends()
    {
        Play.Level("circle");
        Play.Start();
        for (int shields = 1; shields <= 4; shields++)
        {
            Play.Colour("green");
            Play.Do("enter Finish green (Instance)", "wait 0.6");
            Assert.Equal(System.Math.Min(shields, 3), Play.Player.boltCounter);
        }
        Assert.Equal("boltOn", Play.Get<SpriteRenderer>("bolt0").sharedMaterial.name);

        for (int shields = 2; shields >= 0; shields--)
        {
            Play.Colour("green");
            Play.Do("enter Finish blue (Instance)", "wait 0.6");
            Assert.Equal(shields, Play.Player.boltCounter);
            Assert.False(Play.Player.gameover);
        }
        Assert.Equal("boltOff", Play.Get<SpriteRenderer>("bolt0").sharedMaterial.name);
        Assert.Equal("boltOff", Play.Get<SpriteRenderer>("bolt2").sharedMaterial.name);

        // A wrong gate with no shield left ends the run and hides the ball's sprite.
        Play.Do("enter Finish blue (Instance)");
        Assert.True(Play.Player.gameover);
        Assert.False(Play.Get<SpriteRenderer>("r2b2").enabled);
    }

    [Fact]
    public void Game_over_saves_the_run_and_shows_a_video_every_third_game()
    {
        // The seeded values let each saved total be traced through this run: one tap, two laps and
        // one yellow colour gate before the wrong blue gate.
        Play.Level("circle", ("myjoltz", 100), ("totaljumps", 5), ("colourshit", 2), ("CircleTotal", 10), ("CircleBest", 1), ("CircleGamesPlayed", 3), ("highestscoreever", 7));
        Play.Start();
        Play.Colour("yellow");
        Play.Do("tap", "enter lap", "enter lap", "enter Finish yellow (Instance)", "wait 0.6");
        string output = Play.Output(() => Play.Do("enter Finish blue (Instance)"));
        // Games played goes from 3 to 4 and this game shows the video, after which the video is no
        // longer ready.
        Assert.Contains("VIDEO shown", output);
        Assert.False(Tapdaq.AdManager.IsVideoReady("video"));
        Assert.Equal("Laps : 2", Play.Text("LapAmount"));
        // Joltz rise by 10 per lap, from 100 to 120, and jumps go from 5 to 6. Colour hits go from
        // 2 to 3 with one yellow hit, and the circle total gains the 2 laps, from 10 to 12. The
        // best becomes 2, while the record stays 7 because 2 is lower.
        Assert.Equal(120, PlayerPrefs.GetInt("myjoltz"));
        Assert.Equal(6, PlayerPrefs.GetInt("totaljumps"));
        Assert.Equal(3, PlayerPrefs.GetInt("colourshit"));
        Assert.Equal(1, PlayerPrefs.GetInt("yellowhittotal"));
        Assert.Equal(12, PlayerPrefs.GetInt("CircleTotal"));
        Assert.Equal(2, PlayerPrefs.GetInt("CircleBest"));
        Assert.Equal(7, PlayerPrefs.GetInt("highestscoreever"));
        Assert.Equal(4, PlayerPrefs.GetInt("CircleGamesPlayed"));

        // After a reload, a game with no lap shows no video and leaves the best at 2, and the
        // video is ready again.
        Play.Do("load circle");
        Play.Start();
        Assert.DoesNotContain("VIDEO shown", Play.Output(() => Play.Do("enter Finish nothing")));
        Assert.Equal(2, PlayerPrefs.GetInt("CircleBest"));
        Assert.True(Tapdaq.AdManager.IsVideoReady("video"));
    }

    [Theory]
    [InlineData("square", typeof(CompleteCameraControllerTriangle), "left", 0.37f, 0f, "SquareTotal")]
    [InlineData("triangle", typeof(CompleteCameraControllerTriangle), "left", 0.5f, 0f, "TriangleTotal")]
    [InlineData("diamond", typeof(CompleteCameraControllerTriangle), "left", -0.42f, 0.4f, "DiamondTotal")]
    [InlineData("hexagon", typeof(CompleteCameraController), "lefttop", -0.25f, -0.25f, "HexagonTotal")]
    [InlineData("line", typeof(CompleteCameraController), "right", 0.65f, 0f, "LineTotal")]
    [InlineData("curve", typeof(CompleteCameraControllerTriangle), "top", 0f, -0.32f, "CurveTotal")]
    public void A_waypoint_level_drives_the_ball_swaps_lanes_by_the_side_and_saves_the_run(string level, System.Type camera, string side, float jumpX, float jumpY, string totalKey)
    {
        Play.Level(level, ("myjoltz", 5));
        WaypointMover mover = Play.Get<WaypointMover>("r2b2");
        Transform ball = Play.Object("r2b2").transform;
        Vector3 start = ball.position;
        // Before Play.Start the mover stays disabled and the ball does not move.
        Play.Do("wait 0.5");
        Assert.False(mover.enabled);
        Assert.Equal(start, ball.position);
        Play.Start();
        Assert.True(mover.enabled);
        Assert.True(((Behaviour)Play.Object("maincamera").GetComponent(camera.Name)).enabled);
        Assert.NotEqual(start, ball.position);

        Play.Do("stay " + side);
        Vector3 before = ball.position;
        Play.Do("tap");
        // A tap from the given side jumps the ball by that side's offset, for example 0.37 along x
        // for a square from the left. The check allows one frame of travel at the mover's speed
        // plus 0.001.
        Assert.True(Vector3.Distance(ball.position, before + new Vector3(jumpX, jumpY, 0)) <= mover.speed * Host.Frame + 0.001f);
        // The tap switches the mover to the inside waypoint array itself, not a copy, and the
        // later tap switches it back to the outside one.
        Assert.Same(mover.insideWaypoints, Play.Field<Transform[]>(mover, "waypoints"));
        Assert.True(((CompleteCameraController)Play.Object("maincamera").GetComponent(camera.Name)).shake);
        Play.Do("wait 0.5", "tap");
        Assert.Same(mover.outsideWaypoints, Play.Field<Transform[]>(mover, "waypoints"));

        float speed = mover.speed;
        Play.Do("enter lap");
        Assert.Equal(1, Play.Player.score);
        // A lap adds lapSpeedUp to the mover's speed.
        Assert.Equal(speed + mover.lapSpeedUp, mover.speed);

        Play.Do("tap", "enter Finish nothing", "wait 0.1", "tap");
        Assert.True(Play.Player.gameover);
        Assert.Same(mover.insideWaypoints, Play.Field<Transform[]>(mover, "waypoints"));
        // One lap gives a total of 1 and joltz of 5 + 10 = 15. Three taps count as jumps, while
        // the tap after the game ended counts nothing and leaves the inside waypoints in place.
        Assert.Equal(1, PlayerPrefs.GetInt(totalKey));
        Assert.Equal(15, PlayerPrefs.GetInt("myjoltz"));
        Assert.Equal(3, PlayerPrefs.GetInt("totaljumps"));
    }

    [Fact]
    public void Waypoint_gates_reverse_the_mover_and_slow_it_for_a_second()
    {
        Play.Level("square");
        Play.Start();
        WaypointMover mover = Play.Get<WaypointMover>("r2b2");
        int next = Play.Field<int>(mover, "current");
        Play.Colour("yellow");
        Play.Do("enter Finish yellow (Instance)");
        // A yellow gate sets the target one waypoint back in the loop of four, so with next 1 it
        // becomes (1 + 3) % 4 = 0. The ball is nearer that point 0.1 s later.
        Assert.Equal((next + 3) % 4, Play.Field<int>(mover, "current"));
        Vector3 target = mover.outsideWaypoints[(next + 3) % 4].position;
        float distance = Vector3.Distance(Play.Object("r2b2").transform.position, target);
        Play.Do("wait 0.1");
        Assert.True(Vector3.Distance(Play.Object("r2b2").transform.position, target) < distance);

        float speed = mover.speed;
        Play.Do("wait 0.5");
        Play.Colour("purple");
        Play.Do("enter Finish purple (Instance)");
        // A purple gate multiplies the speed by slowDownFactor, and 1.1 s later the speed is back
        // to its earlier value.
        Assert.Equal(speed * mover.slowDownFactor, mover.speed);
        Play.Do("wait 1.1");
        Assert.Equal(speed, mover.speed);
    }

    [Fact]
    public void Line_laps_switch_the_start_line_off_for_three_seconds()
    {
        Play.Level("line");
        Play.Start();
        Play.Do("enter lap");
        // A lap on the line level turns the start line's collider off, and it is on again after
        // 3.1 s.
        Assert.False(Play.Get<BoxCollider2D>("startgameobject").enabled);
        Play.Do("wait 3.1");
        Assert.True(Play.Get<BoxCollider2D>("startgameobject").enabled);
    }

    [Fact]
    public void Camera_shake_ends_at_its_rest_position()
    {
        Play.Level("hexagon");
        Play.Start();
        Transform camera = Play.Object("maincamera").transform;
        Vector3 rest = camera.position;
        Play.Do("tap", "wait 0.1");
        // The tap's shake lasts past 0.1 s but is over within a further 0.3 s, leaving the camera
        // exactly where it rested.
        Assert.True(Play.Get<CompleteCameraController>("maincamera").shake);
        Play.Do("wait 0.3");
        Assert.False(Play.Get<CompleteCameraController>("maincamera").shake);
        Assert.Equal(rest, camera.position);
    }

    [Theory]
    [InlineData("circle")]
    [InlineData("square")]
    [InlineData("triangle")]
    [InlineData("diamond")]
    [InlineData("hexagon")]
    [InlineData("line")]
    [InlineData("curve")]
    public void Game_over_panel_slides_in_freezes_time_and_hides_the_level_and_spikes(string level)
    {
        Play.Level(level);
        Play.Start();
        Assert.NotNull(Play.Object("activeSpikes"));
        // The first wrong gate ends the run, and the lap and second wrong gate after it change
        // nothing. The death sound is therefore printed once and the score stays 0.
        string output = Play.Output(() => Play.Do("enter Finish nothing", "enter lap", "enter Finish nothing", "wait 0.02"));
        Assert.Single(output.Split('\n'), line => line.Contains("audiodeath"));
        Assert.Equal(0, Play.Player.score);
        // Game over slides the panel in, sets the time scale to 0 and removes the level and
        // spikes, while the double-laps button remains.
        Assert.Equal("GameOverAnimationIn", Play.Get<Animator>("GameOverPanel").currentState);
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Play.Object("Level"));
        Assert.Null(Play.Object("activeSpikes"));
        Assert.NotNull(Play.Object("DoubleLaps"));
    }

    [Theory]
    [InlineData("circle", "CircleBest")]
    [InlineData("square", "SquareBest")]
    [InlineData("triangle", "TriangleBest")]
    [InlineData("diamond", "DiamondBest")]
    [InlineData("hexagon", "HexagonBest")]
    [InlineData("line", "LineBest")]
    [InlineData("curve", "CurveBest")]
    public void Double_laps_after_a_watched_rewarded_video_raise_the_best_and_the_record(string level, string bestKey)
    {
        Play.Level(level, ("highestscoreever", 3));
        Play.Start();
        // Two laps and then a wrong gate give a best of 2, below the seeded record of 3.
        Play.Do("enter lap", "enter lap", "enter Finish nothing", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt(bestKey));
        string output = Play.Output(() => Play.Do("click DoubleLaps"));
        // The click shows the rewarded ad but changes nothing until the video is watched. Then the
        // laps double to 4, lifting the best and the record of 3 to 4.
        Assert.Contains("REWARD_AD shown", output);
        Assert.Equal("Laps : 2", Play.Text("LapAmount"));
        Assert.Equal(2, PlayerPrefs.GetInt(bestKey));
        Play.Do("video watch");
        Assert.Equal("Laps : 4", Play.Text("LapAmount"));
        Assert.Equal(4, PlayerPrefs.GetInt(bestKey));
        Assert.Equal(4, PlayerPrefs.GetInt("highestscoreever"));
        // A second click after the reward shows no ad.
        Assert.DoesNotContain("REWARD_AD shown", Play.Output(() => Play.Do("click DoubleLaps")));
    }

    [Fact]
    public void Home_reloads_the_active_scene()
    {
        Play.Level("triangle");
        GameObject ball = Play.Object("r2b2");
        Play.Start();
        Play.Do("enter Finish nothing", "wait 0.1", "click HomeButton", "wait 0.02");
        // Home reloads the same scene with a new ball, a time scale of 1 and no game over, and the
        // triangle's games played reads 2.
        Assert.Equal("triangle", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotSame(ball, Play.Object("r2b2"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Player.gameover);
        Assert.Equal(2, PlayerPrefs.GetInt("TriangleGamesPlayed"));
    }

    [Fact]
    public void In_game_counter_shows_the_joltz_and_the_highest_lap()
    {
        Play.Level("diamond", ("myjoltz", 70), ("highestscoreever", 7));
        // The counters show the seeded joltz and record as soon as the level is built.
        Assert.Equal("70", Play.Text("staramount"));
        Assert.Equal("Highest Lap : 7", Play.Text("highestlap"));
    }

    [Fact]
    public void Small_parts_spin_bounce_survive_a_load_tick_and_count()
    {
        Play.Level("circle");
        GameObject kept = Play.Object("Persistent");
        float turned = Play.Object("Spin").transform.eulerAngles.z;
        Play.Do("wait 1");
        // The Spin object turns by -100 degrees in one second.
        Assert.Equal(-100f, Play.Object("Spin").transform.eulerAngles.z - turned, 2);
        Vector3 wave = Play.Object("SinWave").transform.localPosition;
        // The wave sits at x = 10 cos t and y = |5 sin 5t| for the current time t.
        Assert.Equal(10f * Mathf.Cos(Time.time), wave.x, 3);
        Assert.Equal(Mathf.Abs(5f * Mathf.Sin(5f * Time.time)), wave.y, 3);
        // After 1 s the spawn timer reads about 1, and after 3.1 s more it is under 0.2, so it has
        // been reset in between.
        Assert.InRange(Play.Get<SpawnSpike>("SpawnSpike").timer, 0.9f, 1.1f);
        Play.Do("wait 3.1");
        Assert.True(Play.Get<SpawnSpike>("SpawnSpike").timer < 0.2f);

        Play.Do("enter left");
        // The command enter left plays no tick, while enter Untagged Level plays both the tick and
        // the Level object's sound.
        Assert.False(Play.Get<AudioSource>("tick").isPlaying);
        Play.Do("enter Untagged Level");
        Assert.True(Play.Get<AudioSource>("tick").isPlaying);
        Assert.True(Play.Get<AudioSource>("Level").isPlaying);

        Play.Do("load square");
        // The object marked to persist is still in the scene after loading square.
        Assert.Contains(kept, Object.FindObjectsOfType<DontDestoryOnLoad>().Select(script => script.gameObject));
    }
}
