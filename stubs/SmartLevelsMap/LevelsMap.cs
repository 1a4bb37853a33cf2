// Stand-in for the Smart Levels Map plugin: only what the game calls; the map's progress is kept in memory.
using System.Collections.Generic;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
    /// <summary>The levels map's record of completed levels and the stars won on each.</summary>
    public static class LevelsMap
    {
        static readonly Dictionary<int, int> progress = new Dictionary<int, int>();

        /// <summary>Level number -> stars, for each completed level.</summary>
        public static IReadOnlyDictionary<int, int> Progress => progress;

        /// <summary>Forgets every completed level.</summary>
        public static void ClearAllProgress() => progress.Clear();

        /// <summary>Marks the level completed with this many stars, replacing an earlier record.</summary>
        public static void CompleteLevel(int level, int stars) => progress[level] = stars;
    }
}
