/*
 * Checks the rules under the jobs: pack copying, the separate scoring of levels mode, when the
 * best is kept, which death effect shows, when ads are skipped, how far steering reaches and how
 * purchases pass through the store. Beside the SceneTest helpers it enters a trigger directly,
 * clears a field by reflection and uses a store built here.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void APlatformReactsOnceAndMakesOneCopyOfPlatformsOneOrTwo()
    {
        var tower = Find("Scene").transform;
        // The trigger is the second child of the first pack; entering it twice must still add just
        // one pack, a Pack1 or Pack2 copy parented to the tower.
        var trigger = tower.GetChild(0).GetChild(1).gameObject;
        Type("PlayButton");
        Host.Enter(trigger, Find("Player"));
        Host.Enter(trigger, Find("Player"));
        Assert.Equal(2, tower.childCount);
        Assert.Matches(@"^Pack[12]\(Clone\)$", tower.GetChild(1).name);
        Assert.Same(tower, tower.GetChild(1).parent);
    }

    [Fact]
    public void TheOldPackStaysWhenTheBallDiedWithinTwoSeconds()
    {
        // Dying before the 2.1 second wait keeps the old pack that a living ball sees removed.
        Type("PlayButton", "land", "fall", "wait 2.1");
        Assert.Equal(2, Find("Scene").transform.childCount);
    }

    [Fact]
    public void LevelsModeScoresItsOwnAndDoesNotSpeedUp()
    {
        // Levels mode scores into Points2 and High Score2 and keeps the time scale at 1.5 after a
        // landing.
        Type("LevelsButton", "PlayButton", "land");
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal("10", Get<TextMeshProUGUI>("Points2").text);
        Assert.Equal("", Get<TextMeshProUGUI>("Points").text);
        Type("fall");
        Assert.Equal(10, PlayerPrefs.GetInt("High Score2"));
        Assert.Equal(0, PlayerPrefs.GetInt("High Score"));
        Assert.True(Find("HiScoreGO2").activeSelf);
        Assert.False(Find("HiScoreGO").activeSelf);
    }

    [Fact]
    public void TheBestIsReplacedOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt("High Score", 100);
        // A hit at 10 points against a saved 100 ends the run but keeps the ball active and the
        // best at 100, and no Ads save is printed.
        var screen = Type("PlayButton", "land", "hit");
        Assert.Equal(100, PlayerPrefs.GetInt("High Score"));
        Assert.Equal("100", Get<TextMeshProUGUI>("HiScoreGO").text);
        Assert.True(Find("UI").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find("Player").activeSelf);
        Assert.DoesNotContain("saved Ads", screen);
    }

    [Fact]
    public void TheDeathEffectFollowsTheStoredColour()
    {
        Type("PurpleSkin", "PlayButton", "fall");
        // PurpleSkin stores Purple, and of the eight particle objects only index 3 shows on death.
        for (int i = 0; i < 8; i++) Assert.Equal(i == 3, Find($"Particles[{i}]").activeSelf);
    }

    [Fact]
    public void NoAdAfterNoAdsIsBought()
    {
        PlayerPrefs.SetInt("No ads", 1);
        for (int death = 0; death < 5; death++)
            Assert.DoesNotContain("ad shown", Type("PlayButton", "fall", "wait 0.1", "RestartButton"));
    }

    [Fact]
    public void SteeringIsClamped()
    {
        var ball = Find("Player").transform;
        Type("PlayButton", "land", "swipe -1000");
        // A swipe of -1000 stops the ball at x 8.534 and one of 1000 stops it at 2.451, the two
        // ends of the clamp.
        Assert.Equal(8.534f, ball.position.x);
        Type("swipe 1000");
        Assert.Equal(2.451f, ball.position.x);
    }

    [Fact]
    public void NothingIsBoughtBeforeTheStoreIsReady()
    {
        // Clearing the non-public static StoreController makes CheckBuyState false, and the buy
        // press then leaves NoAds usable.
        typeof(PurchaseManager).GetField("StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.False(PurchaseManager.CheckBuyState("Noads"));
        Type("BuyNonConsumable 0");
        Assert.True(Get<Button>("NoAds").interactable);
    }

    [Fact]
    public void APurchaseTheStoreReportsOrAlreadyOwnedRemovesAds()
    {
        var manager = Get<PurchaseManager>("Canvas");
        // A store that processes the purchase at once sets No ads to 1 and disables the button.
        manager.OnInitialized(new PaidStore(manager, owned: false), null);
        Type("BuyNonConsumable 0");
        Assert.Equal(1, PlayerPrefs.GetInt("No ads"));
        Assert.False(Get<Button>("NoAds").interactable);

        PlayerPrefs.DeleteAll();
        Type("RestartButton");
        manager = Get<PurchaseManager>("Canvas");
        // After the prefs are cleared and the scene rebuilt, a product that already has a receipt
        // removes ads without any buy press.
        manager.OnInitialized(new PaidStore(manager, owned: true), null);
        Type("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("No ads"));
        Assert.False(Get<Button>("NoAds").interactable);
    }

    /// <summary>A store that takes the payment: it lies among the tests alone.</summary>
    class PaidStore : IStoreController
    {
        readonly IStoreListener listener;

        public PaidStore(IStoreListener listener, bool owned)
        {
            this.listener = listener;
            products = new ProductCollection(new[] { new Product(new ProductDefinition("Noads"), owned ? "receipt" : null) });
        }

        public ProductCollection products { get; }
        /// <summary>
        /// The purchase goes straight back to the listener, so it completes within this call.
        /// </summary>
        public void InitiatePurchase(string productId) => listener.ProcessPurchase(new PurchaseEventArgs(products.WithID(productId)));
    }
}
