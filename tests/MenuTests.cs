/*
 * Builds each menu-side script on bare objects with With and Make and wires its fields by hand. It
 * then advances frames and reads PlayerPrefs, active flags, texts and tagged audio sources. The ad
 * tests watch placements through an IUnityAdsListener. The shop and customization tests step
 * selection indexes forward and back to show wrapping, clamping and which choices get saved. The
 * settings and music tests show that saved values reach the tagged sources and that the music
 * objects keep one copy per tag across scene loads.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Ads start-up, the shops, settings, music and customization.</summary>
public class MenuTests : World
{
    /// <summary>
    /// Records the placement id of each ad that starts, so a test can count the placements shown.
    /// </summary>
    class Watcher : IUnityAdsListener
    {
        public readonly List<string> shown = new List<string>();
        public void OnUnityAdsReady(string placementId) { }
        public void OnUnityAdsDidError(string message) { }
        public void OnUnityAdsDidStart(string placementId) => shown.Add(placementId);
        public void OnUnityAdsDidFinish(string placementId, ShowResult showResult) { }
    }

    /// <summary>
    /// Makes count bare objects named Model0 upward, which the shops and selectors switch on and
    /// off.
    /// </summary>
    static GameObject[] Models(int count) => Enumerable.Range(0, count).Select(i => Make("Model" + i)).ToArray();

    /// <summary>
    /// The child Label holds the text component that the sword shop test reads its BUY price from.
    /// </summary>
    static Button BuyButton()
    {
        var button = Make("Buy").AddComponent<Button>();
        Level.Make("Label", button.gameObject).AddComponent<TextMeshProUGUI>();
        return button;
    }

    static T With<T>(string name, string tag = "Untagged") where T : Component, new() => Make(name, tag).AddComponent<T>();

    [Fact]
    public void AdsStartWithThePlatformsIdShowTheRewardedAdOnceAndTheInterstitialHalfTheTime()
    {
        // Initialization logs success on the default Linux platform and logs failure after the
        // platform is switched to iPhone.
        var init = With<AdsInitializer>("Ads");
        Level.Serialize(init, "_androidGameId", "1234");
        Level.Serialize(init, "_iOSGameId", "");
        Assert.Contains("Unity Ads initialization complete.", Log(() => Engine.Frame(0.02f)));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("Unity Ads Initialization Failed: UnityAdsInitializationError", Log(init.InitializeAds));

        var watcher = new Watcher();
        Advertisement.AddListener(watcher);
        // Ad shows the rewarded Android placement once within 0.1 s.
        With<Ad>("Ad");
        Assert.Contains("van reklám lets goo", Log(() => Engine.Run(0.1f)));
        Assert.Equal(new[] { "Rewarded_Android" }, watcher.shown);

        var ads = With<AdsManager>("Manager");
        Engine.Frame(0.02f);
        watcher.shown.Clear();
        // Interstitials should show about half the time: out of 400 calls the expected 200 is
        // checked with a margin of 60 either way.
        for (int i = 0; i < 400; i++) ads.PlayAd();
        Assert.InRange(watcher.shown.Count(p => p == "Interstitial_Android"), 140, 260);
    }

    [Fact]
    public void SwordShopSellsLockedSwordsAndTheSelectedOneIsUsedInPlay()
    {
        // With 100 coins, sword 0 is owned and shown with its buy button hidden. Stepping to Iron
        // at 50 keeps SelectedSword at 0 and offers BUY -50.
        PlayerPrefs.SetInt("Coin", 100);
        var shop = With<ShopManager>("Shop");
        shop.swordModels = Models(3);
        shop.swords = new[] { new SwordBlueprint { name = "Wood" }, new SwordBlueprint { name = "Iron", price = 50 }, new SwordBlueprint { name = "Gold", price = 200 } };
        shop.buyButton = BuyButton();
        var coins = With<CoinPlayerPrefs>("Coins");
        coins.coin = coins.gameObject.AddComponent<TMP_Text>();
        Engine.Frame(0.02f);
        Assert.False(shop.buyButton.gameObject.activeSelf);
        Assert.Equal(new[] { true, false, false }, shop.swordModels.Select(m => m.activeSelf));

        shop.ChangeNext();
        Engine.Frame(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedSword"));
        Assert.Equal("BUY -50", shop.buyButton.GetComponentInChildren<TMP_Text>().text);
        Assert.True(shop.buyButton.interactable);
        // Buying leaves 100 - 50 = 50 coins, selects sword 1 and hides the button again.
        shop.UnlockSword();
        Engine.Frame(0.02f);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedSword"));
        Assert.Equal("50", coins.coin.text);
        Assert.False(shop.buyButton.gameObject.activeSelf);

        // Gold at 200 cannot be afforded with 50 coins. Stepping on wraps to sword 0, and two
        // steps back, 0 to 2 to 1, end with Iron selected as 1.
        shop.ChangeNext();
        Engine.Frame(0.02f);
        Assert.False(shop.buyButton.interactable);
        shop.ChangeNext();
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedSword"));
        shop.ChangePrevious();
        shop.ChangePrevious();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedSword"));
        // SelectedWeapon shows only the model at the saved index 1, and the level loaded later
        // arms that sword.
        var shown = With<SelectedWeapon>("Shown");
        shown.swords = Models(3);
        Engine.Frame(0.02f);
        Assert.Equal(new[] { false, true, false }, shown.swords.Select(m => m.activeSelf));

        With<ShopSceneManager>("Back").Play("Menu");
        Engine.Frame(0.02f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Load();
        Assert.True(level.rightSwords[1].activeSelf && !level.rightSwords[0].activeSelf);
    }

    [Fact]
    public void LevelShopSellsLevelsAndPlayLoadsTheSelectedOne()
    {
        // Stepping back from map 0 wraps to Volcano at 20, which 30 coins afford. Buying leaves
        // 10, and Play then loads lvl1.
        PlayerPrefs.SetInt("Coin", 30);
        var shop = With<MapShopManager>("MapShop");
        shop.mapModels = Models(2);
        shop.maps = new[] { new MapBlueprint { name = "Forest" }, new MapBlueprint { name = "Volcano", price = 20 } };
        shop.buyButton = BuyButton();
        Engine.Frame(0.02f);
        shop.ChangePrevious();
        Engine.Frame(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedMap"));
        Assert.True(shop.buyButton.gameObject.activeSelf && shop.buyButton.interactable);
        shop.UnlockSword();
        Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
        shop.Play();
        Engine.Frame(0.02f);
        Assert.Equal("lvl1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsAreSavedAndAppliedToTheSourcesAndVolumes()
    {
        // The checks fall on these tagged sources, not on the Inspector sources wired into each
        // script.
        var menuMusic = With<AudioSource>("MenuMusic", "Music");
        var gameMusic = With<AudioSource>("GameMusic", "GameMusic");
        var swing = With<AudioSource>("Swing", "SwingSound");
        var menu = With<VolumeManager>("Volume");
        (menu.musicMute, menu.backgroundMusic, menu.musicVolumeSlider) = (With<Image>("Mute"), With<AudioSource>("Inspector"), With<Slider>("Slider"));
        var effects = With<SwingVolume>("Effects");
        (effects.soundEffectMute, effects.gameBC, effects.gameVolumeSlider) = (With<Image>("Mute"), With<AudioSource>("Inspector"), With<Slider>("Slider"));
        var post = With<PostProcessingSettings>("Post");
        (post.postProcessOnOf, post.ppv) = (With<Image>("Icon"), With<PostProcessVolume>("Volume"));
        // On a first run the music slider starts at 1 and post-processing is off.
        Engine.Frame(0.02f);
        Assert.Equal(1, menu.musicVolumeSlider.value);
        Assert.False(post.ppv.enabled || post.postProcessOnOf.fillCenter);

        // Each toggle flips a saved setting: music and effects become muted at volumes 0.4 and
        // 0.3, and post-processing is turned on.
        menu.musicVolumeSlider.value = 0.4f;
        menu.TurnOnOffMusic();
        effects.gameVolumeSlider.value = 0.3f;
        effects.TurnOnOffSoundEffect();
        post.TurnOnOffPostProcessing();
        Engine.Frame(0.02f);
        Assert.True(menuMusic.mute && swing.mute && post.ppv.enabled);
        Assert.Equal(0.4f, menuMusic.volume);
        Assert.Equal(0.3f, swing.volume);

        // The in-game scripts apply the same saved music volume and mute to GameMusic. Toggling
        // there unmutes the menu music too, so both share one setting.
        var game = With<VolumeManagerBC>("GameVolume");
        (game.musicMute, game.backgroundMusic, game.musicVolumeSlider) = (With<Image>("Mute"), With<AudioSource>("Inspector"), With<Slider>("Slider"));
        var ingame = With<PostProcessingIngame>("Ingame");
        ingame.ppv = With<PostProcessVolume>("Volume");
        Engine.Frame(0.02f);
        Assert.Equal(0.4f, gameMusic.volume);
        Assert.True(gameMusic.mute && ingame.ppv.enabled);
        game.TurnOnOffMusic();
        Engine.Frame(0.02f);
        Assert.False(gameMusic.mute || menuMusic.mute);
    }

    [Fact]
    public void OneOfEachMusicSurvivesLoadsAndPlaysByScene()
    {
        // Each load of Menu creates a fresh set of music objects, so returning to Menu checks that
        // only the first set survives.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "Menu") return;
            var music = Make("Music", "Music");
            music.AddComponent<Music>().backgroundMusic = music.AddComponent<AudioSource>();
            var game = Make("GameMusic", "GameMusic");
            game.AddComponent<MusicGameBC>().gameBC = game.AddComponent<AudioSource>();
            Make("Swing", "SwingSound").AddComponent<SwingSound>();
        };
        SceneManager.LoadScene("Menu");
        Engine.Run(0.04f);
        var menuMusic = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
        var gameMusic = GameObject.FindGameObjectWithTag("GameMusic").GetComponent<AudioSource>();
        Assert.True(menuMusic.enabled && !gameMusic.enabled);

        // In lvl0 the menu music object survives but is disabled, and the game music is enabled.
        SceneManager.LoadScene("lvl0");
        Engine.Run(0.04f);
        Assert.True(menuMusic && !menuMusic.enabled && gameMusic.enabled);

        SceneManager.LoadScene("Menu");
        Engine.Run(0.04f);
        Assert.Same(menuMusic.gameObject, GameObject.FindGameObjectsWithTag("Music").Single());
        Assert.Same(gameMusic.gameObject, GameObject.FindGameObjectsWithTag("GameMusic").Single());
        Assert.Single(GameObject.FindGameObjectsWithTag("SwingSound"));
        Assert.True(menuMusic.enabled && !gameMusic.enabled);
    }

    [Fact]
    public void CustomizationPagesFacesClampedAndWeaponsWrapping()
    {
        var faces = With<itemSwich>("Faces");
        faces.itemSprites = new[] { With<SpriteRenderer>("Face0"), With<SpriteRenderer>("Face1"), With<SpriteRenderer>("Face2") };
        var weapons = With<WeaponSelector>("Weapons");
        weapons.weapon = Models(3);
        weapons.weapon[1].SetActive(false);
        weapons.weapon[2].SetActive(false);
        Engine.Frame(0.02f);
        // Four NextFace calls on three faces stop at index 2, while PreviousWeapon from 0 wraps to
        // 2; both indexes are saved.
        for (int i = 0; i < 4; i++) faces.NextFace();
        weapons.PreviousWeapon();
        Engine.Frame(0.02f);
        Assert.Equal(new[] { false, false, true }, faces.itemSprites.Select(s => s.enabled));
        Assert.Equal(new[] { false, false, true }, weapons.weapon.Select(w => w.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("redHeadSelected"));
        Assert.Equal(2, PlayerPrefs.GetInt("redSwordSelected"));

        // PreviousFace goes back to 1, and NextWeapon wraps from 2 to 0.
        faces.PreviousFace();
        weapons.NextWeapon();
        Engine.Frame(0.02f);
        Assert.Equal(new[] { false, true, false }, faces.itemSprites.Select(s => s.enabled));
        Assert.Equal(new[] { true, false, false }, weapons.weapon.Select(w => w.activeSelf));
    }
}
