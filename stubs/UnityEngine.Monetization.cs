// Stand-in for Unity's ad service (namespace UnityEngine.Monetization): ready once started; showing
// an ad prints it.
namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        static bool started;
        public static void Initialize(string gameId, bool testMode)
        {
            started = true;
            Host.Show($"ad service started");
        }
        /// <summary>
        /// Ready for any placement once Initialize ran; Unity's service loads content first.
        /// </summary>
        public static bool IsReady(string placementId) => started;
        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent { placementId = placementId };
    }

    public class PlacementContent
    {
        public string placementId { get; internal set; }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show() => Host.Show($"ad shown: {placementId}");
    }
}
