/*
 * Covers the saved profile and the shops: first-start defaults, upgrading older saves, catching
 * edited PlayerPrefs values, the car showroom and buy button, car paint, map tiles, turbo buying
 * and reward coins. Prices and rewards carry hashes, and the tests build them as lowercase hex MD5
 * of a class's private static SecretKey followed by the value, read through reflection. Profile
 * values are saved with a "_token" companion; the older form is MD5 of the device identifier, a
 * key and the value. Each test starts with NewProfile, whose LoadingFirstTime creates a 4000-coin
 * profile when none exists and keeps an existing one.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileShopTests : SceneTest
{
    /// <summary>
    /// Convert.ToHexString gives uppercase, so the result is lowered to compare equal with
    /// lowercase hex digests.
    /// </summary>
    static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
    /// <summary>
    /// Reads a private static field by reflection; if the field is missing, GetField gives null and
    /// the GetValue call throws.
    /// </summary>
    static object Field(Type t, string name) => t.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    /// <summary>
    /// For example, Hash(typeof(Car), "1500") is the MD5 of Car's SecretKey followed by "1500".
    /// </summary>
    static string Hash(Type t, string value) => Md5((string)Field(t, "SecretKey") + value);
    static void NewProfile() => Make("Loader", typeof(LoadingFirstTime));

    /// <summary>
    /// Parents the new object, so transform.GetChild indexes follow creation order.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        var go = Make(name, types);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // "Cars" with car 0 free, 1 at 1500, 2 at 5000 (its hash wrong when badHash).
    static CarChooser Showroom(bool unload = false, bool badHash = false)
    {
        var cars = Make("Cars");
        int[] prices = { 0, 1500, 5000 };
        for (int i = 0; i < 3; i++)
        {
            var car = Child(cars, "Car" + i, typeof(Car), typeof(MeshRenderer)).GetComponent<Car>();
            Child(car.gameObject, "Lamp", typeof(Light));
            car.Price = prices[i]; car.CarName = "Car" + i; car.Power = 100 + i; car.Speed = 200 + i;
            // With badHash, car 2 is hashed as if its price were 1, so its 5000 price does not fit
            // its HashCode.
            car.HashCode = Hash(typeof(Car), (badHash && i == 2 ? 1 : car.Price).ToString());
        }
        var chooser = cars.AddComponent<CarChooser>();
        chooser.ShowAllCars = true;
        chooser.Unload = unload;
        return chooser;
    }

    /// <summary>
    /// A car counts as shown only when its renderer and its first child's Light, the "Lamp" made in
    /// Showroom, are both enabled.
    /// </summary>
    static bool Shown(CarChooser c, int i) => c.transform.GetChild(i).GetComponent<Renderer>().enabled && c.transform.GetChild(i).GetChild(0).GetComponent<Light>().enabled;

    /// <summary>
    /// A first start gives 4000 coins, 3 turbos, rewards "1,2,3,4,5,6,7", TotalCoins 4000 and
    /// quality level 3. A second LoadingFirstTime keeps the 1234 coins written in between.
    /// </summary>
    [Fact]
    public void J1_FirstStartMakesProfileAndLeavesCurrentOne()
    {
        NewProfile();
        Assert.Equal((4000, 3, "1,2,3,4,5,6,7", 4000, 3), (Profile.GetCoins(), Profile.TurboCount, Profile.Rewards, Profile.TotalCoins, QualitySettings.GetQualityLevel()));
        Profile.SetCoins(1234);
        NewProfile();
        Assert.Equal(1234, Profile.GetCoins());
    }

    /// <summary>
    /// Writes each value with a token built from the first entry of Profile._secretKeys. Loading
    /// re-signs the values with the last key, which Coins_token shows. The saved 1000 coins read
    /// back as 4500. Turbos, car, map, high score and bought cars carry over.
    /// </summary>
    [Fact]
    public void J1_OlderProfileUpgradedWithNewestKey()
    {
        var keys = (string[])Field(typeof(Profile), "_secretKeys");
        string dev = SystemInfo.deviceUniqueIdentifier;
        // Writes an int or a string value along with its old-style "_token" companion.
        void Old(string name, object value)
        {
            if (value is int n) PlayerPrefs.SetInt(name, n); else PlayerPrefs.SetString(name, (string)value);
            PlayerPrefs.SetString(name + "_token", Md5(dev + keys[0] + value));
        }
        Old("Coins", 1000); Old("Turboes", 2); Old("Car Indeces", "0,2"); Old("Car Index", 2);
        Old("Maps Indeces", "0,1"); Old("Map Index", 1); Old("Highscore", "120");
        NewProfile();
        Assert.Equal(4500, Profile.GetCoins());
        Assert.Equal(Md5(dev + keys.Last() + "4500"), PlayerPrefs.GetString("Coins_token"));
        Assert.Equal((2, 2, 1, "120"), (Profile.TurboCount, Profile.GetCar(), Profile.MapIndex, Profile.HightScore));
        Assert.Equal(new[] { 0, 2 }, Profile.GetBoughtCarIndeces());
    }

    /// <summary>
    /// 3000 coins, less car 2 at 1000 and map 1 at 500, leaves 1500; each bought list holds the
    /// free index 0 plus the new purchase.
    /// </summary>
    [Fact]
    public void J2_ProfileValuesReadBackAsWritten()
    {
        NewProfile();
        Profile.SetCoins(3000);
        Profile.BuyCar(2, 1000);
        Profile.SetCar(2);
        Profile.BuyMap(1, 500);
        Profile.MapIndex = 1;
        Profile.TurboCount = 5;
        Profile.HightScore = "77";
        Assert.Equal((1500, 2, 1, 5, "77"), (Profile.GetCoins(), Profile.GetCar(), Profile.MapIndex, Profile.TurboCount, Profile.HightScore));
        Assert.Equal(new[] { 0, 2 }, Profile.GetBoughtCarIndeces());
        Assert.Equal(new[] { 0, 1 }, Profile.GetBoughtMapsIndeces());
    }

    /// <summary>
    /// Writing "Car Index" directly, without its token, makes GetCar fall back to 0, and an edited
    /// "Car Indeces" reads as just {0}. Coins stay at 3000 after the 1000 car. After another load,
    /// a raw Coins value of 99999 reads as 0.
    /// </summary>
    [Fact]
    public void J2_ValueEditedBehindTheGameReadsInvalid()
    {
        NewProfile();
        Profile.BuyCar(2, 1000);
        Profile.SetCar(2);
        PlayerPrefs.SetInt("Car Index", 1);
        Assert.Equal(0, Profile.GetCar());
        Assert.Equal(3000, Profile.GetCoins());
        PlayerPrefs.SetString("Car Indeces", "0,1,2");
        Assert.Equal(new[] { 0 }, Profile.GetBoughtCarIndeces());
        NewProfile();
        PlayerPrefs.SetInt("Coins", 99999);
        Assert.Equal(0, Profile.GetCoins());
    }

    /// <summary>
    /// A broken Profile_Token makes the next read wipe the saved keys: TurboCount reads 0 and Coins
    /// and Rewards are gone, yet GetCoins afterwards reports 4000.
    /// </summary>
    [Fact]
    public void J2_BrokenProfileTokenWipesPrefs()
    {
        NewProfile();
        PlayerPrefs.SetString("Profile_Token", "0");
        Assert.Equal(0, Profile.TurboCount);
        Assert.False(PlayerPrefs.HasKey("Coins"));
        Assert.False(PlayerPrefs.HasKey("Rewards"));
        Assert.Equal(4000, Profile.GetCoins());
    }

    /// <summary>
    /// At first only car 0 is shown, and its free price shows as "". NextCar plus RefreshPrice
    /// shows car 1 with price "1500", name Car1, power 101, speed 201 and logo 1. From car 1, two
    /// PreviousCar calls wrap to index 2, and NextCar from 2 wraps to 0.
    /// </summary>
    [Fact]
    public void J3_ShowroomShowsOneCarWithItsInfo()
    {
        NewProfile();
        var chooser = Showroom();
        foreach (var n in new[] { "Car Name", "Car Power", "Car Speed" }) Make(n, typeof(Text));
        Make("Info", typeof(CarInformations));
        var price = Add<CarPrice>("Price");
        price.gameObject.AddComponent<Text>();
        var logo = Add<LogoesLoader>("Logo");
        logo.gameObject.AddComponent<Image>();
        logo.Logoes = new[] { new Sprite(), new Sprite(), new Sprite() };
        Host.Frame();
        Assert.True(Shown(chooser, 0) && !Shown(chooser, 1) && !Shown(chooser, 2));
        Assert.Equal("", price.GetComponent<Text>().text);
        chooser.NextCar();
        price.RefreshPrice();
        Host.Frame();
        Assert.True(!Shown(chooser, 0) && Shown(chooser, 1));
        Assert.Equal("1500", price.GetComponent<Text>().text);
        Assert.Equal(new[] { "Car1", "101", "201" }, new[] { "Car Name", "Car Power", "Car Speed" }.Select(n => GameObject.Find(n).GetComponent<Text>().text));
        Assert.Same(logo.Logoes[1], logo.GetComponent<Image>().sprite);
        chooser.PreviousCar();
        chooser.PreviousCar();
        Assert.Equal(2, chooser.CurrentCarIndex);
        Assert.True(Shown(chooser, 2) && !Shown(chooser, 0));
        chooser.NextCar();
        Assert.Equal(0, chooser.CurrentCarIndex);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// With Unload set, only the shown car's object stays active, so GetComponentsInChildren, which
    /// skips inactive children, finds just that car.
    /// </summary>
    [Fact]
    public void J3_UnloadModeKeepsOnlyShownCarActive()
    {
        NewProfile();
        var chooser = Showroom(unload: true);
        Host.Frame();
        chooser.NextCar();
        Assert.Equal(new[] { "Car1" }, chooser.GetComponentsInChildren<Car>().Select(c => c.name));
        chooser.PreviousCar();
        Assert.Equal(new[] { "Car0" }, chooser.GetComponentsInChildren<Car>().Select(c => c.name));
    }

    /// <summary>
    /// Gives each mode its own Sprite, so Assert.Same tells which mode the button shows.
    /// </summary>
    static BuyButtonStyle BuyButton()
    {
        var style = Add<BuyButtonStyle>("Buy");
        style.gameObject.AddComponent<Image>();
        style.BuyMode = new Sprite(); style.ActivatedMode = new Sprite(); style.ActiveMode = new Sprite();
        return style;
    }

    /// <summary>
    /// Car 0, active at start, shows ActivatedMode. Unbought car 1 shows BuyMode, and Buy_Active
    /// pays 1500 (4000 to 2500) and makes it the current car. Car 0, owned but not current, shows
    /// ActiveMode, and Buy_Active selects it. Car 2 at 5000 costs more than 2500, so Buy_Active
    /// loads "shopcoin" and buys nothing.
    /// </summary>
    [Fact]
    public void J4_BuyAndActivateCar()
    {
        NewProfile();
        var chooser = Showroom();
        var style = BuyButton();
        var image = style.GetComponent<Image>();
        Host.Frame();
        Assert.Same(style.ActivatedMode, image.sprite);
        chooser.NextCar(); style.SelectMode();
        Assert.Same(style.BuyMode, image.sprite);
        style.Buy_Active();
        Assert.Equal((2500, 1), (Profile.GetCoins(), Profile.GetCar()));
        Assert.True(Profile.IsCarBought(1));
        Assert.Same(style.ActivatedMode, image.sprite);
        chooser.PreviousCar(); style.SelectMode();
        Assert.Same(style.ActiveMode, image.sprite);
        style.Buy_Active();
        Assert.Equal(0, Profile.GetCar());
        Assert.Same(style.ActivatedMode, image.sprite);
        chooser.PreviousCar(); style.SelectMode();
        style.Buy_Active();
        Assert.Equal("shopcoin", Application.loadedLevelName);
        Assert.Equal(2500, Profile.GetCoins());
        Assert.False(Profile.IsCarBought(2));
    }

    /// <summary>
    /// The swatch colour (1, 0.5, 0) is applied to the "to_color" renderer's _Color. A new
    /// CarColorChanger after loading "race" applies it again, so the colour is kept across scenes.
    /// </summary>
    [Fact]
    public void J5_SwatchColoursCarNowAndAtNextStart()
    {
        NewProfile();
        var paint = Make("Body", typeof(MeshRenderer));
        paint.tag = "to_color";
        Make("Painter", typeof(CarColorChanger));
        var swatch = Make("Swatch", typeof(Image), typeof(ChangeColor));
        swatch.GetComponent<Image>().color = new Color(1, 0.5f, 0);
        Host.Frame();
        swatch.GetComponent<ChangeColor>().ChangeColorTo();
        var c = paint.renderer.material.GetColor("_Color");
        Assert.Equal((1f, 0.5f, 0f), (c.r, c.g, c.b));
        Application.LoadLevel("race");
        paint = Make("Body", typeof(MeshRenderer));
        paint.tag = "to_color";
        Make("Painter", typeof(CarColorChanger));
        Host.Frame();
        c = paint.renderer.material.GetColor("_Color");
        Assert.Equal((1f, 0.5f, 0f), (c.r, c.g, c.b));
        Assert.Empty(Host.Errors);
    }

    // Tiles: 0 free, 1 at 500, 2 at 9000; hash of tile 1 wrong when badHash.
    static Map[] MapTiles(bool badHash = false)
    {
        var parent = Make("MapTiles");
        int[] prices = { 0, 500, 9000 };
        return prices.Select((p, i) =>
        {
            var m = Child(parent, "Map" + i, typeof(Image), typeof(Map)).GetComponent<Map>();
            m.Price = p;
            m.HashCode = Hash(typeof(Map), (badHash && i == 1 ? 1 : p).ToString());
            return m;
        }).ToArray();
    }

    /// <summary>
    /// Only tile 0, the current map, is enabled at first, and SetMap on unbought tile 1 leaves
    /// index 0. Buying tile 1 costs 500 (4000 to 3500), after which SetMap moves the highlight, the
    /// style shows Bought and the price label clears. Tile 2 at 9000 sends the player to
    /// "shopcoin". LoadCurrentMap loads MapNames[1], "desert". With only one name, index 1 is out
    /// of range and the call throws UnityException.
    /// </summary>
    [Fact]
    public void J6_BuySelectAndLoadMap()
    {
        NewProfile();
        var tiles = MapTiles();
        var maps = Add<Maps>("Maps");
        maps.MapNames = new[] { "city", "desert" };
        var style = Add<MapBoughtStyle>("Style");
        style.gameObject.AddComponent<Image>();
        style.MapIndex = 1; style.Bought = new Sprite(); style.NotBought = new Sprite();
        var price = Add<Text>("Price");
        price.text = "500";
        price.gameObject.AddComponent<MapBoughtPriceOn_OFF>().MapIndex = 1;
        Host.Frame();
        Assert.Equal(new[] { true, false, false }, tiles.Select(t => t.GetComponent<Image>().enabled));
        Assert.Same(style.NotBought, style.GetComponent<Image>().sprite);
        tiles[1].SetMap();
        Assert.Equal(0, Profile.MapIndex);
        tiles[1].Buy();
        Assert.Equal(3500, Profile.GetCoins());
        tiles[1].SetMap();
        Host.Frame();
        Assert.Equal(new[] { false, true, false }, tiles.Select(t => t.GetComponent<Image>().enabled));
        Assert.Same(style.Bought, style.GetComponent<Image>().sprite);
        Assert.Equal("", price.text);
        Assert.Empty(Host.Errors);
        tiles[2].Buy();
        Assert.Equal("shopcoin", Application.loadedLevelName);
        Assert.False(Profile.IsMapBought(2));
        maps.LoadCurrentMap();
        Assert.Equal("desert", Application.loadedLevelName);
        maps.MapNames = new[] { "city" };
        Assert.Throws<UnityException>(maps.LoadCurrentMap);
    }

    /// <summary>
    /// Tile 1's hash was made for 1, not 500, so Buy changes nothing and loads no scene. Car 2's
    /// unfitting hash makes its price show as int.MaxValue, 2147483647. Even 100000 coins cannot
    /// buy it, and Buy_Active goes to "shopcoin". One PreviousCar from car 0 wraps to car 2.
    /// </summary>
    [Fact]
    public void PriceWithUnfittingHashCannotBeBought()
    {
        NewProfile();
        var tiles = MapTiles(badHash: true);
        tiles[1].Buy();
        Assert.Equal(4000, Profile.GetCoins());
        Assert.False(Profile.IsMapBought(1));
        Assert.Equal("", Application.loadedLevelName);
        Profile.SetCoins(100000);
        var chooser = Showroom(badHash: true);
        var price = Add<CarPrice>("Price");
        price.gameObject.AddComponent<Text>();
        var style = BuyButton();
        Host.Frame();
        chooser.PreviousCar(); price.RefreshPrice(); style.SelectMode();
        Assert.Equal("2147483647", price.GetComponent<Text>().text);
        style.Buy_Active();
        Assert.Equal("shopcoin", Application.loadedLevelName);
        Assert.Equal(100000, Profile.GetCoins());
        Assert.False(Profile.IsCarBought(2));
    }

    /// <summary>
    /// One turbo takes 400 coins down to 150, so it costs 250, and the count goes from 3 to 4 with
    /// TotalTurboes 1. A second purchase with only 150 loads "shopcoin" and changes nothing.
    /// </summary>
    [Fact]
    public void J7_TurboShop()
    {
        NewProfile();
        Profile.SetCoins(400);
        var turbo = Add<Text>("Turbo Count").gameObject.AddComponent<TurboCont>();
        Host.Frame();
        Assert.Equal("3", turbo.GetComponent<Text>().text);
        turbo.Buy();
        Assert.Equal((150, 4, 1), (Profile.GetCoins(), Profile.TurboCount, Profile.TotalTurboes));
        Assert.Equal("4", turbo.GetComponent<Text>().text);
        turbo.Buy();
        Assert.Equal("shopcoin", Application.loadedLevelName);
        Assert.Equal((150, 4), (Profile.GetCoins(), Profile.TurboCount));
    }

    /// <summary>
    /// When no token is given, it is the hash of "index,reward", for example "2,50" for Reward(2,
    /// 50).
    /// </summary>
    static FreeCoins Reward(int index, int reward, string token = null)
    {
        var free = Make("Free" + index, typeof(Button), typeof(FreeCoins)).GetComponent<FreeCoins>();
        free.Index = index; free.Reward = reward;
        free.Token = token ?? Hash(typeof(FreeCoins), index + "," + reward);
        return free;
    }

    /// <summary>
    /// Consuming reward 2 worth 50 gives 4050 coins and TotalRewards 50, drops 2 from the Rewards
    /// list and disables the button by the next frame. AddCoin parses the input and sets coins to
    /// 700 rather than adding to them.
    /// </summary>
    [Fact]
    public void J14_FreeAndTypedCoins()
    {
        NewProfile();
        var free = Reward(2, 50);
        Host.Frame();
        Assert.True(free.GetComponent<Button>().interactable);
        free.Consume();
        Host.Frame();
        Assert.Equal((4050, 50, "1,3,4,5,6,7"), (Profile.GetCoins(), Profile.TotalRewards, Profile.Rewards));
        Assert.False(free.GetComponent<Button>().interactable);
        var input = Add<InputField>("Coins Amount");
        var add = input.gameObject.AddComponent<AddCoin>();
        input.text = "700";
        add.AddCoins();
        Assert.Equal(700, Profile.GetCoins());
    }

    /// <summary>
    /// A second Consume of the same reward and a forged token both add nothing, and the forged
    /// button turns non-interactive. Non-numeric input makes AddCoins throw FormatException and
    /// leaves coins at 4050.
    /// </summary>
    [Fact]
    public void UsedOrUnfittingRewardAndNonNumberAddNothing()
    {
        NewProfile();
        var free = Reward(2, 50);
        free.Consume();
        free.Consume();
        var forged = Reward(3, 5000, "0");
        forged.Consume();
        Host.Frame();
        Assert.False(forged.GetComponent<Button>().interactable);
        Assert.Equal((4050, 50, "1,3,4,5,6,7"), (Profile.GetCoins(), Profile.TotalRewards, Profile.Rewards));
        var input = Add<InputField>("Coins Amount");
        input.text = "lots";
        Assert.Throws<FormatException>(input.gameObject.AddComponent<AddCoin>().AddCoins);
        Assert.Equal(4050, Profile.GetCoins());
    }
}
