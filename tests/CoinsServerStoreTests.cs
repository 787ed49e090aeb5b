/*
 * Exercises coin pickups, the coin reactivation check, the online leaderboard, profile upload,
 * purchase logging and banner download. Most tests run against a ScoreServer started on a free
 * loopback port. Each test builds its scene from named GameObjects through the SceneTest helpers
 * Make and Add. It then advances Host frames so that startup code and coroutines finish before the
 * asserts. State is shared through PlayerPrefs and the static Profile members, so most tests call
 * Profile.InitializeProfile first; the 4000 starting coins it gives are the base the coin asserts
 * build on.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ScoreServerStandIn;
using Soomla.Store.Takeoff;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinsServerStoreTests : SceneTest
{
    /// <summary>
    /// Binding to port 0 lets the OS choose an unused port; the listener is stopped at once so that
    /// a server can bind the returned port.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p;
    }

    /// <summary>
    /// Posts a score as a form with the fields Player_id, Player_name and Score, and returns the
    /// response body. The tests use it to seed a rival entry and, later, to read back the stored
    /// list.
    /// </summary>
    static string Post(string url, string id, string name, string score)
    {
        var f = new WWWForm(); f.AddField("Player_id", id); f.AddField("Player_name", name); f.AddField("Score", score);
        return new WWW(url, f).text;
    }

    static Text Label(string name) => Add<Text>(name);

    /// <summary>
    /// Builds a "Coins" parent holding a CoinsManager with 2 active coins and a GenerateMD5Code.
    /// Its Code is set to the manager's ToString, the value the reactivation test treats as
    /// fitting. Four Coin children, each with a collider and a renderer, are added under it.
    /// </summary>
    static (CoinsManager, GenerateMD5Code, Coin[]) Track()
    {
        var coins = Make("Coins");
        var cm = coins.AddComponent<CoinsManager>(); cm.NumberOfActiveCoins = 2;
        var md5 = coins.AddComponent<GenerateMD5Code>(); md5.Code = cm.ToString();
        var cs = Enumerable.Range(0, 4).Select(i =>
        {
            var c = Make("Coin" + i, typeof(Coin), typeof(BoxCollider), typeof(MeshRenderer));
            c.transform.SetParent(coins.transform);
            return c.GetComponent<Coin>();
        }).ToArray();
        return (cm, md5, cs);
    }

    /// <summary>
    /// Coin 0 has reward 100. After it is activated and a Player-tagged car triggers it, coins go
    /// from 4000 to 4100, TotalRewards becomes 100 and the CoinsCount label shows "4100". The coin
    /// becomes inactive and its renderer and collider turn off. Coin 1 was never activated, so its
    /// trigger adds nothing.
    /// </summary>
    [Fact]
    public void CoinEnteredAddsRewardHidesCoinAndCountFollows()
    {
        Profile.InitializeProfile();
        var (_, _, cs) = Track();
        cs[0].Reward = 100; cs[1].Reward = 150;
        var count = Label("Coins Count"); count.gameObject.AddComponent<CoinsCount>();
        var car = Make("Car", typeof(BoxCollider)); car.tag = "Player";
        // One frame lets the new components start before any messages are sent.
        Host.Frame();
        cs[0].SendMessage("Activate", true);
        cs[0].SendMessage("OnTriggerEnter", car.collider);
        Assert.Equal(4100, Profile.GetCoins());
        Assert.Equal(100, Profile.TotalRewards);
        Assert.Equal("4100", count.text);
        Assert.False(cs[0].Activated || cs[0].renderer.enabled || cs[0].collider.enabled);
        cs[1].SendMessage("OnTriggerEnter", car.collider);
        Assert.Equal(4100, Profile.GetCoins());
        Assert.Equal(100, Profile.TotalRewards);
    }

    /// <summary>
    /// With Code "bad", ReactiveCoins(true) leaves all four coins active and visible. Once Code
    /// matches cm.ToString() again, exactly NumberOfActiveCoins (2) coins stay active, with
    /// renderer and collider enabled.
    /// </summary>
    [Fact]
    public void ReactiveCoinsKeepsTwoOnlyWithFittingCode()
    {
        var (cm, md5, cs) = Track();
        Host.Frame();
        foreach (var c in cs) c.SendMessage("Activate", true);
        md5.Code = "bad";
        cm.ReactiveCoins(true);
        Assert.All(cs, c => Assert.True(c.Activated && c.renderer.enabled));
        md5.Code = cm.ToString();
        cm.ReactiveCoins(true);
        Assert.Equal(2, cs.Count(c => c.Activated));
        Assert.Equal(2, cs.Count(c => c.renderer.enabled && c.collider.enabled));
    }

    /// <summary>
    /// Rival posts 75.5. The local high score 62.25 is stored with a hash under the key the
    /// leaderboard reads, so it is sent as is. The lists come back as "Me Driver" then "Rival",
    /// with 62.25 before 75.5. Three frames let the send and fetch finish and let the two label
    /// components copy the strings.
    /// </summary>
    [Fact]
    public void LeaderboardListsBothPlayers()
    {
        var srv = ScoreServer.Start(FreePort());
        Post(srv.Url, "rival", "Rival", "75.5");
        Profile.InitializeProfile();
        Profile.SetProfileName("Me Driver");
        Profile.HightScore = "62.25";
        // The hash comes from endloop_state's own Md5Sum, so the stored value fits whatever key
        // that method uses.
        PlayerPrefs.SetString("AKITjqQ3494D8Zd", Add<endloop_state>("Finish").Md5Sum("62.25"));
        var lb = Add<leaderboard>("ScoreBoard"); lb.highScoreURL = srv.Url;
        var names = Label("Names"); names.gameObject.AddComponent<leaderBoardNames>();
        var scores = Label("Scores"); scores.gameObject.AddComponent<LeaderBoardScores>();
        Host.Frames(3);
        Assert.StartsWith("1- Me Driver\n2- Rival\n", lb.TopPlayersStr);
        Assert.StartsWith("62.25\n75.5\n", lb.TopScores);
        Assert.Equal(lb.TopPlayersStr, names.text);
        Assert.Equal(lb.TopScores, scores.text);
    }

    /// <summary>
    /// A stored hash that does not fit 62.25 makes the score go up as 1, so the list starts
    /// "1\n75.5\n". The second leaderboard points at a port nothing listens on, and both of its
    /// strings stay null or empty.
    /// </summary>
    [Fact]
    public void LeaderboardSendsOneForBadHashAndListsNothingWithoutServer()
    {
        var srv = ScoreServer.Start(FreePort());
        Post(srv.Url, "rival", "Rival", "75.5");
        Profile.InitializeProfile();
        Profile.HightScore = "62.25";
        PlayerPrefs.SetString("AKITjqQ3494D8Zd", "0123456789abcdef0123456789abcdef");
        var lb = Add<leaderboard>("ScoreBoard"); lb.highScoreURL = srv.Url;
        var dead = Add<leaderboard>("Offline"); dead.highScoreURL = $"http://127.0.0.1:{FreePort()}/";
        Host.Frames(2);
        Assert.StartsWith("1\n75.5\n", lb.TopScores);
        Assert.True(string.IsNullOrEmpty(dead.TopPlayersStr) && string.IsNullOrEmpty(dead.TopScores));
    }

    /// <summary>
    /// "Abc" is not accepted, so the name stays "Player 1". The long name, with a tab and runs of
    /// spaces, is collapsed to single spaces and cut to 15 characters: "Ali Reza Tehran". Uploading
    /// against the rival gives rank "2". The labels show name, rank and the 4000 coins. The input
    /// fields are refilled from the name, mail and phone labels, and a later Post shows the name on
    /// the server. ResetProfile removes the name and rank keys.
    /// </summary>
    [Fact]
    public void SaveProfileSendsRanksRefreshesAndResets()
    {
        var srv = ScoreServer.Start(FreePort());
        Post(srv.Url, "rival", "Rival", "40");
        Profile.InitializeProfile();
        Profile.HightScore = "55";
        var input = Label("Input Profile Name"); Label("Input Mail").text = "a@b.c"; Label("Input Phone").text = "0912";
        var shown = new[] { "Profile Name", "Player Rank", "TotalCoins" }.Select(Label).ToArray();
        var fields = new[] { "Inputname", "Inputmail", "Inputphone" }.Select(n => Add<InputField>(n)).ToArray();
        var p = Add<Profile>("Profile"); p.URL = srv.Url; p.SendProfileDatas = true;
        Host.Frame();
        input.text = "Abc";
        p.SaveProfile();
        Assert.Equal("Player 1", Profile.GetProfileName());
        input.text = "Ali\t  Reza   Tehrani Driver";
        p.SaveProfile();
        // Two frames let the upload coroutine receive the rank and refresh the labels.
        Host.Frames(2);
        Assert.Equal("2", Profile.PlayerRank);
        Assert.Equal(new[] { "Ali Reza Tehran", "2", "4000" }, shown.Select(t => t.text));
        Assert.Equal(new[] { "Ali Reza Tehran", "a@b.c", "0912" }, fields.Select(f => f.text));
        Assert.Contains("\"Ali Reza Tehran\"", Post(srv.Url, "x", "X", "0"));
        p.ResetProfile();
        Assert.False(PlayerPrefs.HasKey("Profile Name") || PlayerPrefs.HasKey("Player Rank"));
    }

    /// <summary>
    /// A hand-made HttpListener answers two requests with rank 1 and a Reset value of "1", then
    /// "TRUE". After each one, Send must have deleted Coins and Player Rank. Before that, Send
    /// against a closed port leaves the rank at "Not Ranked".
    /// </summary>
    [Fact]
    public void SendWipesPrefsOnServerResetAndKeepsRankWithoutServer()
    {
        int port = FreePort();
        var l = new HttpListener(); l.Prefixes.Add($"http://127.0.0.1:{port}/"); l.Start();
        // The background task serves exactly two requests in turn, one for each Send in the loop
        // below.
        Task.Run(() =>
        {
            foreach (var r in new[] { "1", "TRUE" })
            {
                var c = l.GetContext(); var d = Encoding.UTF8.GetBytes("{\"player_rank\":\"1\",\"Reset\":\"" + r + "\"}");
                c.Response.OutputStream.Write(d); c.Response.Close();
            }
        });
        var p = Add<Profile>("Profile");
        // highScoreURL is static, so the one setting here holds for every Profile until it is
        // changed.
        Profile.highScoreURL = $"http://127.0.0.1:{FreePort()}/";
        Profile.InitializeProfile();
        p.StartCoroutine(Profile.Send());
        Host.Frames(2);
        Assert.Equal("Not Ranked", Profile.PlayerRank);
        Profile.highScoreURL = $"http://127.0.0.1:{port}/";
        // Each pass recreates the profile so that the keys exist again before Send is expected to
        // wipe them.
        for (int i = 0; i < 2; i++)
        {
            Profile.InitializeProfile();
            p.StartCoroutine(Profile.Send());
            Host.Frames(2);
            Assert.False(PlayerPrefs.HasKey("Coins") || PlayerPrefs.HasKey("Player Rank"));
        }
        l.Close();
    }

    /// <summary>
    /// With StoreInventory.Paid still false, buying "500_coins" shows the Canceled label, hides the
    /// others and logs amount 0 with state Canceled. With Paid true, the server logs 2500 and
    /// Banned, and coins stay at 4000 on both the profile and the label.
    /// </summary>
    [Fact]
    public void CoinShopCancelsAndBansUnfittingPacks()
    {
        var srv = ScoreServer.Start(FreePort());
        Profile.InitializeProfile();
        var bought = Label("Successfully Bought"); var canceled = Label("Canceled"); var added = Label("Coins Added");
        canceled.enabled = false;
        var count = Label("Coins Count"); count.gameObject.AddComponent<CoinsCount>();
        var shop = Add<store>("Store"); shop.SendPackageURL = srv.Url;
        Host.Frame();
        shop.test_soomla("500_coins");
        Assert.True(canceled.enabled);
        Assert.False(bought.enabled || added.enabled);
        var log = srv.Purchases.Single();
        Assert.Equal(("0", "Canceled"), (log.Amount, log.State));
        Soomla.Store.StoreInventory.Paid = true;
        shop.test_soomla("500_coins");
        log = srv.Purchases.Last();
        Assert.Equal(("2500", "Banned"), (log.Amount, log.State));
        Assert.Equal(4000, Profile.GetCoins());
        Assert.Equal("4000", count.text);
    }

    /// <summary>
    /// getADS on the Image object fetches from the server URL; two frames let the request finish
    /// and set the sprite.
    /// </summary>
    [Fact]
    public void BannerImageFetchedFromUrl()
    {
        var srv = ScoreServer.Start(FreePort());
        var img = Add<Image>("Banner"); img.gameObject.AddComponent<getADS>().URL = srv.Url;
        Host.Frames(2);
        Assert.NotNull(img.sprite);
    }
}
