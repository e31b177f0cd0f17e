// Stands in for the Unity engine's ad service; it is not that service and makes no network call.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static string gameId { get; private set; }
        public static string shownPlacement { get; private set; }

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;

        public static bool IsReady(string placementId) => gameId != null;

        public static void Show(string placementId)
        {
            shownPlacement = placementId;
            Console.WriteLine($"Ad: placement {placementId} shown for game {gameId}");
        }

        internal static void Clear() => gameId = shownPlacement = null;
    }
}
